/*
 * Runs a conversation box in four steps. SetText loads one dialog entry and its valid answers, and
 * CreateDialog cuts the text into pages that the typewriter reveals one at a time. After a page,
 * TypeWriterFinsihed shows Next, or after the last page the answer buttons or a close button, and
 * ShowNext moves to the next page. PressButton applies an answer's cost and action, shows its
 * reply text and may jump to another entry through _jumpToDialog and choosenAnswer. Close slides
 * the box to endPosition, then closes the view and passes the chosen answer to the caller's
 * callback.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public class DialogView : View
{
	/// <summary>
	/// Resting position of the box, taken on the first Show while it is still zero. SetText slides
	/// the box back here when it sits well below it.
	/// </summary>
	public Vector3 startPosition;
	public Vector3 endPosition = new Vector3(0,-537,0);
	private string _text;
	private UIButton option1;
	private UIButton option2;
	private UIButton option3;
	private UIButton option4;
	private UIButton closeButton;
	private UIButton nextButton;
	private UILabel questLabel;
	private UILabel Name;
	private List<DialogAnswer> _options = new List<DialogAnswer>();
	/// <summary>
	/// Most characters one page may hold before Split starts a new chunk, not counting joining
	/// spaces or the '...' markers.
	/// </summary>
	int maxLengt = 200;
	private Action<DialogAnswer> _onDialogCloses;
	/// <summary>
	/// While true, the next TypeWriterFinsihed call is ignored and only clears this flag.
	/// </summary>
	private bool isFirstLine = false;
	public TypewriterEffect typeWriter;
	/// <summary>
	/// Pages of the current text; stringPartIndex points at the page shown, and ShowNext advances
	/// it.
	/// </summary>
	private string[] stringParts;
	int stringPartIndex;
	private bool _willBeAutoClosed;
	/// <summary>
	/// Set when the chosen answer points to another entry, so that after its reply text the box
	/// moves to that entry instead of closing.
	/// </summary>
	private bool _jumpToDialog = false; 
	/// <summary>
	/// Entries of the current conversation; an answer's goToDialog is a 1-based position in this
	/// list.
	/// </summary>
	private List<Dialog> _activeDialog; 
	/// <summary>
	/// Last answer pressed, read for the jump target and passed to the close callback. It is null
	/// if no answer was chosen since Init.
	/// </summary>
	private DialogAnswer choosenAnswer;
	private TalkSpeedType _speed;

	/// <summary>
	/// Finds the child widgets by hierarchy name and starts with every button hidden and the text
	/// empty, so later calls decide which buttons appear.
	/// </summary>
	public override void Init(object data, object secondaryData = null)
	{
		base.Init(data);

		typeWriter = transform.Find ("questText").GetComponent<TypewriterEffect>();
		questLabel = transform.Find ("questText").GetComponent<UILabel>();

        option1 = transform.Find("Option1").GetComponent<UIButton>();
        option2 = transform.Find("Option2").GetComponent<UIButton>();
        option3 = transform.Find("Option3").GetComponent<UIButton>();
        option4 = transform.Find("Option4").GetComponent<UIButton>();
        Name = transform.Find("Sprite/Name").GetComponent<UILabel>();

        option1.gameObject.SetActive(false);
		option2.gameObject.SetActive(false);
		option3.gameObject.SetActive(false);
		option4.gameObject.SetActive(false);

		closeButton = transform.Find ("CloseButton").GetComponent<UIButton>();
		nextButton = transform.Find ("NextButton").GetComponent<UIButton>();

		closeButton.gameObject.SetActive (false);
		nextButton.gameObject.SetActive (false);

		questLabel.text = string.Empty;

		choosenAnswer = null;
	}

	public override void Show ()
	{
		GetComponent<UIWidget> ().ResetAndUpdateAnchors ();
		base.Show ();

		// startPosition is recorded only once, so later Shows keep the first spot.
		if (startPosition == Vector3.zero) {
			startPosition = transform.localPosition;
		}
	}

	public void ResetPosition()
	{
		gameObject.transform.localPosition = endPosition;
		GetComponent<UIWidget> ().ResetAndUpdateAnchors ();
	}

	public void SetText(string text, List<Dialog> dialogs, int index, string talkerName, bool willBeAutoClosed, bool firstLine = true, TalkSpeedType speed = TalkSpeedType.Normal, Action<DialogAnswer> OnDialogCloses = null)
	{
		// Slides back to startPosition when the box is lower than -startPosition.y - 50. For
		// example, with startPosition.y = 100 the threshold is -150, so a box at endPosition y =
		// -537 tweens up in 0.15 s.
		var pos = transform.localPosition;
		if (pos.y < (-startPosition.y-50)) 
		{
			TweenPosition.Begin (gameObject, 0.15f, startPosition);
		}
		// '@' in names and texts stands for the player character's name.
		Name.text = talkerName.Replace("@",Character.Instance.Name);
		_willBeAutoClosed = willBeAutoClosed;
		_jumpToDialog = false;
		_activeDialog = dialogs;
		if(gameObject.activeInHierarchy)
		{
			StopCoroutine ("DialogCoroutine");
		}
		_speed = speed;
		typeWriter.charsPerSecond = TalkSpeed.GetCharPerSecondsFromTalkSpeed(speed);
		typeWriter.delayOnPeriod = TalkSpeed.GetPeriodPause(speed);
        // Without a dialog list there are no answers, so after the last page only the close button
        // can appear.
        if (dialogs != null)
        {
            _options = dialogs[index].GetValidAnswers();
        }   
        else
        {
            _options.Clear();
        }

        _onDialogCloses = OnDialogCloses;
		isFirstLine = firstLine;

        string textToUse = text;

        // An entry with a secondTimeText shows its normal text on the first visit and
        // secondTimeText on every later one. haveUsedFirst marks that first visit.
        if (dialogs != null && dialogs[index] != null && !string.IsNullOrEmpty(dialogs[index].secondTimeText))
        {
            if (dialogs[index].haveUsedFirst)
            {
                textToUse = dialogs[index].secondTimeText;
            }
            dialogs[index].haveUsedFirst = true;
        }
        CreateDialog(textToUse);
	}

	void CreateDialog (string text)
	{
		// An empty text has no page to type. A pending jump goes straight to the target entry
		// (goToDialog 3 loads _activeDialog[2]); otherwise the box closes.
		if (string.IsNullOrEmpty(text))
		{
			if(_jumpToDialog)
			{
				Dialog newDialog = _activeDialog[choosenAnswer.goToDialog-1];
				SetText(newDialog.text,_activeDialog,choosenAnswer.goToDialog-1,Name.text, false,_willBeAutoClosed, _speed, _onDialogCloses);
			}
			else
			{
				Close();
			}
			return;
		}
		option1.gameObject.SetActive(false);
		option2.gameObject.SetActive(false);
		option3.gameObject.SetActive(false);
		option4.gameObject.SetActive(false);

		questLabel.text = string.Empty;
		stringPartIndex = 0;
		_text = text;
		if (string.IsNullOrEmpty(_text))
		{
			nextButton.gameObject.SetActive(true);
			return;
		}

		// Text is first cut at '£' into forced pages, then each piece is chunked by Split to about
		// maxLengt characters.
		_text = _text.Replace("@", Character.Instance.Name);
		stringParts = _text.Split('£');

		var newStringParts = new List<string>();
		foreach (var part in stringParts) 
		{
			newStringParts.AddRange(Split(part, maxLengt));
		}

		stringParts = newStringParts.ToArray();
		SetText(stringParts[stringPartIndex]);
	}

	/// <summary>
	/// Packs space-separated words into chunks and adds continuation markers. For example, with
	/// chunkSize 10, "aaaa bbbb cccc" becomes "aaaa bbbb ..." and "... cccc". The length test
	/// ignores the joining space, so chunks can run a little past chunkSize.
	/// </summary>
	private static List<string> Split(string str, int chunkSize)
	{
		var parts = str.Split(' ');
		var linesOfText = new Dictionary<int, string>();
		var currentString = string.Empty;
		var currentlyCreatedPart = 0;
		var singleLetterLastPart = false;
		int currentlyProgress = 0;
		foreach (string part in parts) 
		{
			// After a one-letter word the next word always joins the same chunk, even past
			// chunkSize, so a single letter never ends a chunk.
			if(singleLetterLastPart ||  currentString.Length + part.Length < chunkSize)
			{
				currentString += !string.IsNullOrEmpty(currentString) ? " " + part : part;
			}
			else
			{
				// A flushed chunk gets a leading "... " unless it is the first, plus a trailing "
				// ...".
				if(currentlyCreatedPart > 0)
				{
					currentString = "... " + currentString;
				}
				if(currentlyProgress != parts.Count())
					currentString += " ...";
				linesOfText.Add(currentlyCreatedPart, currentString);
				currentString = part;
				currentlyCreatedPart++;
			}
			singleLetterLastPart = part.Length == 1;
			currentlyProgress++;
		}
		// The final chunk gets only the leading marker. An empty str still yields one empty chunk.
		if(currentlyCreatedPart > 0)
		{
			currentString = "... " + currentString;
		}
		linesOfText.Add(currentlyCreatedPart, currentString);
		var text = new List<string>();
		foreach(var line in linesOfText)
		{
			text.Add(line.Value);
		}
		return text;
	}

    void SetText(string text)
	{
		// The page is wrapped in quotes, and the typewriter restarts so it types the new text from
		// the beginning.
		questLabel.text = "\""+text+"\"";
		typeWriter.ResetToBeginning();
	}


    void FinishedWithPart()
	{
		nextButton.gameObject.SetActive(true);
	}

    void ShowButtons()
	{
		// Up to four answers fill option1 to option4 in order; answers beyond the fourth get no
		// button.
		if (_options.Count>0)
		{
			SetOptionButton("Option1",_options[0], option1);
            if (_options.Count > 1)
			{
				SetOptionButton("Option2", _options[1], option2);
            }
            if (_options.Count > 2)
            {
				SetOptionButton("Option3", _options[2], option3);
            }
            if (_options.Count > 3)
            {
				SetOptionButton("Option4", _options[3], option4);
            }

			SetButtonPositions(_options.Count());
        }
		else if(_jumpToDialog)
		{
			nextButton.gameObject.SetActive(true);
		}
		else if(!_willBeAutoClosed)
		{
			closeButton.gameObject.SetActive(true);
		}
	}
	
	public void TypeWriterFinsihed()
	{
		if(isFirstLine)
		{
			isFirstLine = false;
			return;
		}
		// Does nothing until CreateDialog has produced pages.
		if (stringParts == null || stringParts.Count () == 0) 
		{
			return;
		}
		// Next stays available while pages remain or a jump is pending. After the last page, the
		// answer or close buttons take its place.
		if(stringPartIndex+1 < stringParts.Count () || _jumpToDialog)
		{
			nextButton.gameObject.SetActive(true);
		}
		else
		{
			nextButton.gameObject.SetActive(false);
			ShowButtons();
		}
	}

	public void ShowNext()
	{
		nextButton.gameObject.SetActive(false);
		// Expects another page to exist unless a jump is pending; otherwise the index would run
		// past stringParts. On the last page of a jump, the target entry is loaded and the flag
		// cleared.
		if(_jumpToDialog && stringParts.Length -1 <= stringPartIndex)
		{
			Dialog newDialog = _activeDialog[choosenAnswer.goToDialog-1];
			SetText(newDialog.text,_activeDialog,choosenAnswer.goToDialog-1, Name.text,false,_willBeAutoClosed, _speed, _onDialogCloses);
			_jumpToDialog = false;
		}
		else
		{
			SetText(stringParts[++stringPartIndex]);
		}
	}

	public void FastForward()
	{
		// Makes the typewriter complete the current page at once.
		typeWriter.Finish();
	}

	private void SetButtonPositions(int buttons)
	{
		// Spreads 1 to 4 answer buttons around x = 0 and keeps their y and z; other counts leave
		// positions unchanged.
		if(buttons == 1)
		{
			option1.transform.localPosition = new Vector3(0,option1.transform.localPosition.y,option1.transform.localPosition.z);
		}
		else if(buttons == 2)
		{
			option1.transform.localPosition = new Vector3(-250,option1.transform.localPosition.y,option1.transform.localPosition.z);
			option2.transform.localPosition = new Vector3(250,option2.transform.localPosition.y,option2.transform.localPosition.z);
		}
		else if(buttons == 3)
		{
			option1.transform.localPosition = new Vector3(-370,option1.transform.localPosition.y,option1.transform.localPosition.z);
			option2.transform.localPosition = new Vector3(0,option2.transform.localPosition.y,option2.transform.localPosition.z);
			option3.transform.localPosition = new Vector3(370,option3.transform.localPosition.y,option3.transform.localPosition.z);
		}
		else if(buttons == 4)
		{
			option1.transform.localPosition = new Vector3(-420,option1.transform.localPosition.y,option1.transform.localPosition.z);
			option2.transform.localPosition = new Vector3(-140,option2.transform.localPosition.y,option2.transform.localPosition.z);
			option3.transform.localPosition = new Vector3(140,option3.transform.localPosition.y,option3.transform.localPosition.z);
			option4.transform.localPosition = new Vector3(420,option3.transform.localPosition.y,option3.transform.localPosition.z);
		}
	}

	private void SetOptionButton(string buttonName,DialogAnswer dialog, UIButton button)
	{
        // Auto-closing dialogs never show answer buttons, so these stay hidden.
        if (_willBeAutoClosed)
        {
            return;
        }
		// World event answers are hidden once the character already has the event given by
		// dialog.data.
		if (dialog.type == DialogType.WorldEventAccept || dialog.type == DialogType.WorldEventDecline) 
		{
			if(Character.Instance.HasWorldEvent((WorldEventId)dialog.data))
			{
				button.gameObject.SetActive(false);
				return;
			}
		}
		DialogAction dialogAction = DialogManager.GetDialogOption(dialog.type);
        button.gameObject.SetActive(true);

		if (!string.IsNullOrEmpty (dialog.buttonAnswer)) 
		{
			// A positive cost is appended to custom answer text, so cost 50 gives "<answer> (50
			// Gold)". Without custom text, the action's default string is shown with no cost.
			string textAddition = dialog.answerCost <= 0 ?string.Empty : " ("+ dialog.answerCost +" Gold)";
			button.GetComponentInChildren<UILabel>().text = dialog.buttonAnswer+ textAddition;
        } 
        else 
        {
            button.GetComponentInChildren<UILabel>().text = dialogAction.DefaultOptionString;
        }

		// Unaffordable answers stay visible but are tinted with CantAffordColor; PressButton then
		// ignores them.
		if(!Character.Instance.CanAfford(dialog.answerCost))
		{
			button.GetComponentInChildren<UILabel>().color = GameConstants.CantAffordColor;
		}
		else
		{
			button.GetComponentInChildren<UILabel>().color = Color.white;
		}
	}

    /// <summary>
    /// Id is the answer's position in _options, the same order in which the option buttons were
    /// filled.
    /// </summary>
    public void PressButton(int Id)
    {
        DialogAnswer dialog = _options[Id];
        choosenAnswer = dialog;
		// The cost is charged before the action runs. An unaffordable answer stops here and leaves
		// the box as it is.
		if(dialog.answerCost > 0)
		{
			if(Character.Instance.CanAfford(dialog.answerCost))
			{
				Character.Instance.RemoveGold(dialog.answerCost);
			}
			else
			{
				return;
			}
		}
		// The answer is tagged with the active interactable's id and, for shops, its ShopArea, so
		// DialogManager can act on that target.
		if(AreaManager.Instance.GetActiveInteractable() != null)
		{
			dialog.TalkerId = AreaManager.Instance.GetActiveInteractable().id;
		}

		if (dialog.type == DialogType.EnterShop)
		{
			dialog.shopArea = AreaManager.Instance.GetActiveInteractable().GetComponentInChildren<ShopArea>();
		}
		// When DoDialog returns false the conversation ends. StartAnimation answers close at once,
		// without the slide-out tween.
		if(!DialogManager.DoDialog(dialog))
		{
			if(dialog.type == DialogType.StartAnimation)
			{
				DelayedClose();
			}
			else
			{
				Close();
			}
			return;
		}
		if(choosenAnswer.goToDialog != 0)
		{
			// A goToDialog past the end of the list closes the box; with 3 entries, a value of 4
			// closes it.
			if(_activeDialog.Count < choosenAnswer.goToDialog)
			{
				Close();
				return;
			}
			_jumpToDialog = true;
			CreateDialog(dialog.answerToGet);
		}
		else
		{
			// Without a jump the answers are cleared, so after the reply text ShowButtons offers
			// only the close button, or nothing when auto-closing.
			_options = new List<DialogAnswer>();
			CreateDialog(dialog.answerToGet);
		}
    }

	public void TweenBackDialog()
	{
		TweenPosition.Begin (gameObject, 0.15f, endPosition);
	}

	public override void Close ()
	{
		// Slides out over 0.15 s and closes 0.3 s later, after the tween has ended.
		TweenBackDialog ();
		Invoke ("DelayedClose", .3f);
	}

	void DelayedClose()
	{
		base.Close ();
		// The caller's callback runs after the view closes and gets the chosen answer, or null.
		if (_onDialogCloses != null) 
		{
			_onDialogCloses (choosenAnswer);
		}
	}
} 
