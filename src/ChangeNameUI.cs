/*
 * Runs the dialog that asks the player for an online name and registers it with the backend.
 * askForNewName shows the window prefilled with the character name and waits frame by frame until
 * okClickedRoutine reports a successful registration. It then plays the window out and hides it,
 * and the caller reads validatedName. checkingName ignores further OK clicks while a registration
 * request is running.
 */
using System.Collections;
using UnityEngine;

public class ChangeNameUI : MonoBehaviour
{
    
    public GameObject innerWindow;
    public UILabel nameInput;
    public UILabel windowTitle;
    public UILabel windowMessage;
    public UITweener windowTween;
    public UITweener windowMessageTween;

    /// <summary>
    /// Cleared only by a successful registration; the dialog has no other way to finish.
    /// </summary>
    private bool askingForName = false;
    public string validatedName;

    private bool checkingName;

    public IEnumerator askForNewName()
    {
        // Waits one frame before the window is shown.
        yield return null;

        innerWindow.SetActive(true);
        windowTween.PlayForward();
        nameInput.text = Character.Instance.Name;
        askingForName = true;

        //wait for askingForName = false
        while (askingForName)
        {
            yield return null;
        }

        windowTween.PlayReverse();
        // Gives the reverse tween 0.3 seconds to play before the window is deactivated.
        yield return new WaitForSeconds(0.3f);
        innerWindow.SetActive(false);
    }


    public void okClicked()
    {
        if (!checkingName)
        {
            StartCoroutine(okClickedRoutine());
        }
    }

    private IEnumerator okClickedRoutine()
    {
        checkingName = true;
        //check here if name already exists
        if (nameInput.text == null || nameInput.text.Trim().Length < 3)
        {
            windowMessage.text = "Please enter a name that is at least 3 characters long.";
            windowMessageTween.ResetToBeginning();
            windowMessageTween.PlayForward();
        }
        else
        {
            // validatedName is set before the result is known, so after a failed attempt it holds
            // the rejected name until the next try.
            validatedName = nameInput.text.Trim();
            windowMessage.text = "Trying to register name " + validatedName + "...";

            yield return StartCoroutine(Backend.Instance.RegisterMPNameRoutine(validatedName));

            // Any unsuccessful registration is reported to the player as the name being taken.
            if (Backend.Instance.registeredMPName)
            {
                askingForName = false;
            }
            else
            {
                windowMessage.text = "That name is taken, please select another name.";
                windowMessageTween.ResetToBeginning();
                windowMessageTween.PlayForward();
            }
        }

        // Reset on every path, so the next OK click can start a new check.
        checkingName = false;
    }
}
