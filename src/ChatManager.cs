/*
 * Runs the global chat window. Start triggers backend initialization, and GSInitialized loads the
 * recent messages, waiting up to five seconds for authentication. Only after they arrive is the
 * live listener set and chatIsInitialized raised, which also lets a resumed app fetch missed
 * messages. openChatWindow checks the chat settings, accepted terms and authentication, and makes
 * sure the player has an online name before openChatWithValues shows the window. Every new row
 * goes through pushMessageToUI, which skips duplicate ids and raises a notice while the window is
 * closed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using GameSparks.Core;
using System.Linq;
using UnityEngine;

public class ChatManager : MonoSingleton<ChatManager>
{

    public GameObject chatConditions;
    public GameObject newMessagesNotif;

    public bool chatWindowOpen;
    GameObject chatInner;
    /// <summary>
    /// Rows in insertion order, oldest first; catchUpOnMessages takes the last row's timestamp as
    /// the point to fetch from.
    /// </summary>
    public Queue<ChatEntryRow> insertedMessages = new Queue<ChatEntryRow>();
    /// <summary>
    /// pushMessageToUI dequeues only when the count is above this value, so the queue can hold one
    /// more row than this.
    /// </summary>
    public int maximumMessages = 50;

    public UILabel playerMPName;

    public ChangeNameUI changeNameUI;

    public UILabel chatInputLabel;
    public UIInput chatInput;
    public UITable chatMessagesTable;
    public UIScrollView scrollView;
    public UIScrollBar scrollBar;

    public GameObject ChatEntryRowPrefab;

    public Color DevColor;
    public Color AdminColor;

    public int yScrollOffset = 400;
    public int yScrollStrenght = 50;

    public bool chatIsInitialized = false;

    void Start()
    {
        // The first child holds the window contents, and its active state stands for open or
        // closed.
        chatInner = transform.GetChild(0).gameObject;
        chatWindowOpen = chatInner.activeSelf;

        Backend.InitializeService(GSInitialized);
    }

    private void GSInitialized(Boolean initialized)
    {
        if (GS.Authenticated)
        {
            loadStartingMessages();
        }
        else
        {
            StartCoroutine(loadChatMessagesOnAuthenticated());
        }
        // Unregisters itself after one run; openChatWindow registers it again when it finds the
        // backend not authenticated.
        Backend.RemoveInitCallback(GSInitialized);
    }

    private IEnumerator loadChatMessagesOnAuthenticated()
    {
        float maxWaitTime = 5;
        float passedTime = 0;
        // Counts frame time and stops after about five seconds; if still unauthenticated, no
        // messages load and the live listener is never set.
        while (!GS.Authenticated && passedTime < maxWaitTime)
        {
            yield return null;
            passedTime += Time.deltaTime;
        }

        if (GS.Authenticated)
        {
            loadStartingMessages();
        }
    }

    /// <summary>
    /// Waits until Gamesparks Authenticate Service Response has been received (or timeout after 5 seconds)
    /// </summary>
    private IEnumerator waitForAuthentication(float maxWaitTime = 5)
    {
        float passedTime = 0;
        // Returns either way after the wait, so callers must test GS.Authenticated themselves.
        while (!GS.Authenticated && passedTime < maxWaitTime)
        {
            yield return null;
            passedTime += Time.deltaTime;
        }
    }

    public void sendMessageButtonClicked()
    {
        StartCoroutine(sendMessageButtonClickedRoutine());
    }

    public IEnumerator sendMessageButtonClickedRoutine()
    {
        // Blank or whitespace-only input sends nothing.
        if (chatInputLabel.text != null && chatInputLabel.text.Trim().Length > 0)
        {
            String mes = chatInputLabel.text.Trim();
            // The input is cleared before the send result arrives, so a failed message is not kept
            // in the box.
            chatInputLabel.text = String.Empty;
            chatInput.Set(String.Empty);
            Debug.Log("Sending Message to All Players... \n" + mes);
            Backend.Instance.SendGlobalChatMessage(mes, x =>
            {
                if (x.success)
                {
                    // The sent message is shown from the backend's reply; if the same id also
                    // arrives through the listener, pushMessageToUI drops the second copy.
                    pushMessageToUI(x.chatMessageDTO);
                }
                else
                {
                    BasicUI.Instance.showMessage("Could not send message!");
                }
            });
        }
        yield return null;
    }
    /// <summary>
    /// >>DO<< make any necessary preparations before setting active = true!
    /// </summary>
    void openChatWithValues()
    {
        BasicUI.Instance.hideAnyLoadingWindow();
        chatInner.SetActive(true);
        playerMPName.text = "Online name: " + Character.Instance.MPName;
        chatWindowOpen = true;
        newMessagesNotif.SetActive(false);
        // Lays out the rows again and resets the scroll view, so the window opens with its current
        // content arranged.
        chatMessagesTable.Reposition();
        scrollView.ResetPosition();
    }
    //Repositionstable is triggered multiple times to really make sure it gets repositonned
    IEnumerator repositionTableRoutine()
    {
        H.print("Repositioning table!");
        yield return null;
        chatMessagesTable.Reposition();
        yield return null;
        // Springs the table panel to a height derived from the table's current bounds minus
        // yScrollOffset, at strength yScrollStrenght.
        SpringPanel.Begin(chatMessagesTable.gameObject, new Vector3(-359, NGUIMath.CalculateRelativeWidgetBounds(chatMessagesTable.transform).size.y - yScrollOffset, 0), yScrollStrenght);
        yield return null;
        scrollBar.ForceUpdate();
    }

    void OnApplicationPause(bool pauseStatus)
    {
        H.print("OnApplicationPause: " + pauseStatus);
        // Runs only on resume, and only after the starting messages have loaded and the listener
        // exists.
        if (!pauseStatus && chatIsInitialized)
        {
            catchUpOnMessages();
        }
    }

    /// <summary>
    /// Set by the terms buttons; openChatWindow polls them every frame while the terms are showing.
    /// </summary>
    bool chatTermsClickedSomewhere;
    bool chatAccepted;

    public void chatTermsAccept()
    {
        chatTermsClickedSomewhere = true;
        chatAccepted = true;
    }

    public void chatTermsDecline()
    {
        chatTermsClickedSomewhere = true;
        chatAccepted = false;
    }

    public IEnumerator openChatWindow()
    {
        #region Open Checks
        //Authentication check
        yield return StartCoroutine(waitForAuthentication());
        //Check 0: Chat Disabled
        if (!(bool) GameSettings.get().chatEnabled)
        {
            BasicUI.Instance.showMessage("Chat is currently disabled, please try again later.");
            yield break;
        }
        //Check 1.0: "World" chat
        if ((bool)GameSettings.get().chatEnabled && !(bool)GameSettings.get().chatGlobal)
        {
            H.print("Checking if " + Application.systemLanguage.ToString() + " is supported!");
            if (!GameSettings.get().chatLanguages.Contains(Application.systemLanguage.ToString()))
            {
                BasicUI.Instance.showMessage("Chat is not available in your language yet.");
                yield break;
            }
        }

        //Check 1.1: Display Conditions
        bool hasAcceptedChatConditions = ObscuredPrefs.GetBool("chatConditions");
        if (!hasAcceptedChatConditions)
        {
            chatTermsClickedSomewhere = false;
            chatAccepted = false;
            chatConditions.SetActive(true);
            // Holds the coroutine until one of the two terms buttons is clicked.
            while (!chatTermsClickedSomewhere)
            {
                yield return null;
            }

            if (chatAccepted)
            {
                ObscuredPrefs.SetBool("chatConditions", true);
                chatConditions.SetActive(false);
            }
            else
            {
                chatConditions.SetActive(false);
                yield break;
            }
        }
        //authentication check
        if (!GS.Authenticated)
        {
            BasicUI.Instance.showSmallLoadingWindow();
            Backend.InitializeService(GSInitialized);
            yield break;
        }
        yield return null;
        // The HUD buttons are hidden while chat opens; closeChatWindow, or a failed name fetch,
        // shows them again.
        Hud.Instance.ToogleButtons(false);

        //Check 2.0: Does player have already have a chat name defined on the device?
        if (Character.Instance.MPName == null || Character.Instance.MPName.Length < 1)
        {
            BasicUI.Instance.showSmallLoadingWindow();
            //Check 2.2: Get player's mp name from backend
            yield return StartCoroutine(Backend.Instance.GetMPNameRoutine());
            // GetMPNameRoutine leaves its result here: null means the request failed, and an empty
            // string means no name is registered.
            String fetchedMPName = Backend.Instance.lastMPName;
            //Check 2.2a: No internet/servers are down. Abort!
            if (fetchedMPName == null)
            {
                H.print("Network error when getting name (or other error)");
                BasicUI.Instance.hideAnyLoadingWindow();
                Hud.Instance.ToogleButtons(true);
                // A short pause after the loading window is hidden, before the error message is
                // shown.
                yield return new WaitForSeconds(0.25f);
                BasicUI.Instance.showMessage("Server error. Please try again later.");
                yield break;
            }

            //Check 2.2b: if fetched MPName is empty, let player select new name
            if (fetchedMPName.Equals(String.Empty))
            {
                //Check 2.2b.i: if it was just regiestered in hq > yes just save and go!
                if (Backend.Instance.registeredMPName)
                {
                    Character.Instance.MPName = Character.Instance.Name;
                    PersistenceManager.SaveData();
                    //carry on
                    openChatWithValues();
                }
                //Check 2.2b.ii: Otherwise: Request name change! + register :) 
                else
                {
                    BasicUI.Instance.hideAnyLoadingWindow();
                    // Blocks until the dialog reports a successful registration, then the
                    // registered name is saved locally.
                    yield return StartCoroutine(changeNameUI.askForNewName());
                    Character.Instance.MPName = changeNameUI.validatedName;
                    PersistenceManager.SaveData();
                    //contrinue to normal chat
                    openChatWithValues();
                }
            }
            else
            {
                //Check 2.2c: if fetch MPName != empty, everythings fine! LOAD
                H.print("There's already an mpname registered for this device: " + fetchedMPName);
                Character.Instance.MPName = fetchedMPName;
                PersistenceManager.SaveData();
                openChatWithValues();
            }
        }
        else
        {
            openChatWithValues();
        }
        #endregion
    }

    public void catchUpOnMessages()
    {
        // Stays 0 when no rows exist yet.
        long timestamp = 0;

        if (insertedMessages.Count > 0)
        {
            // The queue's last element is the newest row.
            timestamp = H.DateTimeToMillis(insertedMessages.Last().chatMessageDTO.timestamp);
        }
        H.print("timestamp: " + timestamp);
        Backend.Instance.GetGlobalChatMessages(x => {
            // The list is reversed before insertion, as in loadStartingMessages, so rows are
            // appended in the opposite of the order the backend returned them.
            x.Reverse();
            H.print("Just got an additional " + x.Count + " messages, trying to insert...");
            foreach (ChatMessageDTO m in x)
            {
                pushMessageToUI(m);
            }
        }, timestamp);
    }

    public void loadStartingMessages()
    {
        H.print("loadStartingMessages");
        //Setup UI with latest messages
        Backend.Instance.GetGlobalChatMessages(x =>
        {
            // Removes any existing rows from the table and the queue before filling it again.
            foreach (Transform child in chatMessagesTable.transform) Destroy(child.gameObject);  // clear 
            insertedMessages.Clear();
            x.Reverse();
            foreach (ChatMessageDTO c in x)
            {
                ChatEntryRow cer = Instantiate(ChatEntryRowPrefab, chatMessagesTable.transform).GetComponent<ChatEntryRow>();
                cer.setupRow(c, this);
                // Starting rows are queued directly, without the limit and duplicate checks in
                // pushMessageToUI.
                insertedMessages.Enqueue(cer);
            }

            // The listener is set only after the first batch is in, so live messages are added
            // after the starting ones.
            Backend.Instance.ChatMessageListener = gotChatMessageMessage;
            chatIsInitialized = true;
        });
    }

    public void gotChatMessageMessage(ChatMessageDTO chatMessage)
    {
        Debug.Log("gotChatMessageMessage");
        pushMessageToUI(chatMessage);
    }

    public void pushMessageToUI(ChatMessageDTO chatMessage)
    {
        Debug.Log("pushing message to UI! Count: " + insertedMessages.Count + ". Max: " + maximumMessages);
        // first check size of currently displayed messages.
        //is it maxed out? drop the oldest from the queue.
        if (insertedMessages.Count > maximumMessages)
        {
            Destroy(insertedMessages.Dequeue().gameObject);
        }
  

        //make sure no duplicates
        if (chatMessage.messageID != null && insertedMessages.Any(x => x.chatMessageDTO.messageID != null && x.chatMessageDTO.messageID.Equals(chatMessage.messageID)))
        {
            Debug.Log("Message already in gui, abort.");
            return;
        }
            

        // Instantiate new object
        ChatEntryRow cer = Instantiate(ChatEntryRowPrefab, chatMessagesTable.transform).GetComponent<ChatEntryRow>();
        cer.setupRow(chatMessage, this);
        insertedMessages.Enqueue(cer);
        
        chatMessagesTable.Reposition();
        // Scrolls only when the window is open and the player is not dragging, so reading older
        // messages is not interrupted.
        if (chatWindowOpen && !scrollView.isDragging)
        {
            scrollView.ResetPosition();
        }

        notifyPlayer(chatMessage);
    }

    void notifyPlayer(ChatMessageDTO chatMessageDTO)
    {
        if (!chatWindowOpen)
        {
            // With the global setting on, every message lights the notice; otherwise only messages
            // that contain "@" followed by the player's online name do.
            if (H.getChatGlobalSetting())
            {
                newMessagesNotif.SetActive(true);
            }
            if (H.getChatMentionSetting() && chatMessageDTO.message.Contains("@" + Character.Instance.MPName))
            {
                newMessagesNotif.SetActive(true);
            }
        }
    }

    
    
    public IEnumerator closeChatWindow()
    {
        // Waits one frame before the window is hidden.
        yield return null;
        chatInner.SetActive(false);
        chatWindowOpen = false;
        Hud.Instance.ToogleButtons(true);
    }

    public void toggleChatWindow()
    {
        if (chatWindowOpen)
        {
            StartCoroutine(closeChatWindow());
        }
        else
        {
            StartCoroutine(openChatWindow());
        }
    }

}
