/*
 * Checks that the sound and chat settings read and written through H are stored under the
 * persistent data path, and that MessageHub hands a message only to subscribers of its type until
 * they unsubscribe.
 */
using UnityEngine;
using Xunit;

public class SettingsTests : GameTest
{
	[Fact]
	public void SoundAndChatSettingsAreKeptInTheSaveFolder()
	{
		// A fresh save folder starts with sound on and global chat off.
		Assert.True(H.getSoundSetting());
		Assert.False(H.getChatGlobalSetting());
		H.setSoundSetting(false);
		H.setChatGlobalSetting(true);
		// Another folder shows the default again, so the value written above lives in the folder,
		// not in memory.
		Application.SetPersistentDataPath(dataPath + "-other");
		Assert.True(H.getSoundSetting());
		Application.SetPersistentDataPath(dataPath);
		Assert.False(H.getSoundSetting());
		Assert.True(H.getChatGlobalSetting());
	}

	[Fact]
	public void MessageHubDeliversToTheSubscriberOfThatMessage()
	{
		TinyNewQuestEventMessage got = null;
		var token = MessageHub.Subscribe<TinyNewQuestEventMessage>(m => got = m);
		var sent = new TinyNewQuestEventMessage(QuestId.Thirst, null);
		// A message of another type must not reach the handler.
		MessageHub.Publish(new TinyAnimationDoneSequence());
		Assert.Null(got);
		MessageHub.Publish(sent);
		Assert.Same(sent, got);
		MessageHub.Unsubscribe<TinyNewQuestEventMessage>(token);
		// After unsubscribing, got still holds the earlier instance.
		MessageHub.Publish(new TinyNewQuestEventMessage(QuestId.Thirst, null));
		Assert.Same(sent, got);
	}
}
