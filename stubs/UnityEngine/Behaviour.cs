// Stand-in for Unity's Behaviour.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool _enabled = true;
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (this is MonoBehaviour && ((MonoBehaviour)this).awoken && !destroyed && go.activeInHierarchy)
				{
					var b = (MonoBehaviour)this;
					if (value && !b.enabledCalled)
					{
						b.enabledCalled = true;
						Engine.Call(b, b.Messages().onEnable);
					}
					else if (!value && b.enabledCalled)
					{
						b.enabledCalled = false;
						Engine.Call(b, b.Messages().onDisable);
					}
				}
			}
		}
		public bool isActiveAndEnabled { get { return _enabled && !ReferenceEquals(go, null) && go.activeInHierarchy; } }
	}
}
