/*
 * Settings menu view. Start sets the starting state of the music and both chat toggles from H
 * getters and hides the admin button. Each toggle handler reads its toggle's current value, passes
 * it to H.print and to the matching H setter. The music handler also passes it to
 * H.SetSoundOnOrOff. Close defers to the base View.
 */
using UnityEngine;

public class MenuView : View
{
    public UIToggle FxToogle;
    public UIToggle MusicToggle;
	public UIToggle ChatGlobalToggle;
	public UIToggle ChatMentionToggle;
	public GameObject AdminButton;




    public void Start() {
		// Sets startsActive so the music and chat toggles open showing the stored settings.
		MusicToggle.startsActive = H.getSoundSetting ();
		ChatGlobalToggle.startsActive = H.getChatGlobalSetting ();
		ChatMentionToggle.startsActive = H.getChatMentionSetting ();
		// Hidden on every Start; nothing in this class shows it again.
		AdminButton.SetActive (false);
       
    }

    public void ToogleFx() {
        

    }

    public void ToogleMusic() {
        var value = MusicToggle.value;
        H.print("ToogleMusic: " + value);
        H.SetSoundOnOrOff(value);
		H.setSoundSetting (value);
    }

	public void ToogleChatGlobalNotifs() {
		var value = ChatGlobalToggle.value;
		H.print("ChatGlobalToggle: " + value);
		H.setChatGlobalSetting (value);
	}

	public void ToogleChatMentionNotifs() {
		var value = ChatMentionToggle.value;
		H.print("ChatMentionToggle: " + value);
		H.setChatMentionSetting (value);
	}
		

    public override void Close() {
        

        base.Close();
    }

  
}
