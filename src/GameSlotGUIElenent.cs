/*
 * Shows one save slot on the start screen, either filled with a profile's name, lineage, level and
 * stored picture, or as an empty placeholder. A click is passed to the StartScreenController.
 * setProfileData and setEmptySlot switch the same child widgets between the two layouts. They also
 * record whether the slot is empty and which profile it holds, which the controller can read after
 * a click.
 */
using System.Globalization;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class GameSlotGUIElenent : MonoBehaviour
{

    public UISprite backsprite;
    public UI2DSprite emptySlotSprite;
    public UITexture profileTexture;
    public UILabel emptySlotLabel;
    public UILabel nameLabel;
    public UILabel lvlLabel;

    [HideInInspector]
    public bool isEmpty;
    [HideInInspector]
    public string profileID;
    [HideInInspector]
    public StartScreenController controller;

    void Start()
    {

    }

    public void slotClicked()
    {
        controller.slotClicked(this);
    }

    public void setProfileData(ProfileBasicData profileBasicData, Color color)
    {
        // ToTitleCase capitalizes the first letter of each word of the lineage name under the
        // current culture, but leaves words written entirely in capitals unchanged.
        nameLabel.text = profileBasicData.playerName + " of " + CultureInfo.CurrentCulture.TextInfo.ToTitleCase(profileBasicData.lineage.ToString());
        lvlLabel.text = "LVL " + profileBasicData.lvl;
        backsprite.color = color;
        emptySlotSprite.gameObject.SetActive(false);
        emptySlotLabel.gameObject.SetActive(false);
        profileTexture.gameObject.SetActive(true);
        nameLabel.gameObject.SetActive(true);
        lvlLabel.gameObject.SetActive(true);

        // The picture bytes are stored under the profile id followed by "pic".
        byte[] pictureBytes = ObscuredPrefs.GetByteArray(profileBasicData.profileID + "pic");
        H.print("read bytes for profile " + profileBasicData.profileID + ": " + pictureBytes.Length);
        if (ObscuredPrefs.HasKey(profileBasicData.profileID + "pic"))
        {
            // The texture is 256x256 ARGB32 without mipmaps, so LoadRawTextureData expects exactly
            // 256*256*4 = 262144 bytes in that format.
            Texture2D texture = new Texture2D(256, 256, TextureFormat.ARGB32, false); //add extra parameter. false will remove mipmaps
            texture.LoadRawTextureData(pictureBytes);
            texture.Apply();
            profileTexture.mainTexture = texture;
        }
        else
        {
            // With no stored picture, the empty-slot sprite is shown in its place.
            profileTexture.gameObject.SetActive(false);
            emptySlotSprite.gameObject.SetActive(true);
        }

        isEmpty = false;
        // setEmptySlot does not clear profileID, so isEmpty is the field that tells whether a slot
        // holds a profile.
        profileID = profileBasicData.profileID;
    }

    public void setEmptySlot(Color color)
    {
        backsprite.color = color;
        profileTexture.gameObject.SetActive(false);
        nameLabel.gameObject.SetActive(false);
        lvlLabel.gameObject.SetActive(false);
        emptySlotSprite.gameObject.SetActive(true);
        emptySlotLabel.gameObject.SetActive(true);

        isEmpty = true;
    }

}
