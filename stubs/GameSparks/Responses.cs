// Stand-in for the GameSparks SDK's responses: errors (null when none) and the server script's data.
using GameSparks.Core;

namespace GameSparks.Api.Responses
{
	public class GSTypedResponse
	{
		public GSData Errors { get; internal set; }
		public GSData ScriptData { get; internal set; }
		public bool HasErrors { get { return Errors != null; } }
	}

	public class AccountDetailsResponse : GSTypedResponse
	{
		public string DisplayName { get; internal set; }
	}

	public class AnalyticsResponse : GSTypedResponse { }
}
