/*
 * Tracks friends the player invited through Facebook in three name lists, which persist across
 * sessions as comma-joined strings in a HardDisk store. Invites enter through friendsInvited,
 * which asks the OpenGraphManager for each uid's name. The callback files a name as successful
 * when it matches a loaded friend and as pending otherwise, and FriendsLoaded later promotes
 * pending names it finds. Changes save all three lists and report the successful count through
 * static events, while the unseen list holds promotions until ClearUnseenNewFriends.
 */
using pririTo;
using Facebook;
using Facebook.MiniJSON;
using System.Collections.Generic;
using UnityEngine;

public class ChFriendInvite : Singleton<ChFriendInvite>
{
    /// <summary>
    /// Raised with the size of the successful list after each lookup whose reply carries a name,
    /// and after each friend-list load.
    /// </summary>
    public static System.Action<int> successfullyInvitedFriendsEvent;

    /// <summary>
    /// Raised only from the name-lookup callback, and only when that lookup moved a new name into
    /// the successful list; promotions in FriendsLoaded do not raise it.
    /// </summary>
    public static System.Action NewSuccesfullyInvitedFriendEvent;

    /// <summary>
    /// Names invited but not yet found among the loaded friends.
    /// </summary>
    List<string> invitedFriends = new List<string>();

    List<string> successfullyInvitedFriends = new List<string>();
    /// <summary>
    /// Successful names not yet acknowledged; only ClearUnseenNewFriends or a game reset empties
    /// this list.
    /// </summary>
    List<string> unseenSuccessfullyInvitedFriends = new List<string>();

    HardDisk hardDisk = new HardDisk("cChFriendInvite2", Enums.Encryption.None);

    /// <summary>
    /// These subscriptions are paired with OnDisable, so a disabled instance stops reacting to
    /// friend loads and resets.
    /// </summary>
    void OnEnable()
    {
        FacebookFriends.FriendsLoadedEvent += FriendsLoaded;
        Messenger.AddListener(EventName.ResetGame.OnGameReset, OnGameReset);
    }

    void OnDisable()
    {
        FacebookFriends.FriendsLoadedEvent -= FriendsLoaded;
        Messenger.RemoveListener(EventName.ResetGame.OnGameReset, OnGameReset);
    }

    void Awake()
    {
        Init();
    }

    /// <summary>
    /// The initialized flag makes repeated calls load only once; Load must run before
    /// loadPlayerPrefsData so HasKey sees the stored keys.
    /// </summary>
    public override void Init()
    {
        if (this.initialized)
            return;
        DebugManager.Log(this, "Init!!");

        DontDestroyOnLoad(this);

        initialized = true;


        hardDisk.Load();
        loadPlayerPrefsData();
    }

    /// <summary>
    /// Empties all three lists and writes the empty strings back, so the reset survives a restart.
    /// </summary>
    void OnGameReset()
    {
        invitedFriends.Clear();
        successfullyInvitedFriends.Clear();
        unseenSuccessfullyInvitedFriends.Clear();
        savePlayerPrefsData();
    }

    void loadPlayerPrefsData()
    {
        // Splitting skips empty parts and duplicates: a stored "A,,A" gives the list [A], and a
        // stored empty string gives an empty list.
        if (hardDisk.HasKey("invitedFriends"))
        {
            string[] tempFriends = hardDisk.GetData<string>("invitedFriends").Split(',');
            foreach (string temp in tempFriends)
            {
                if (!invitedFriends.Contains(temp) && temp.notNullOrEmpty())
                {
                    invitedFriends.Add(temp);
                }
            }
            Debug.Log("invited Friends: count: " + invitedFriends.Count);
        }

        if (hardDisk.HasKey("successfullyInvitedFriends"))
        {
            string[] tempFriends = hardDisk.GetData<string>("successfullyInvitedFriends").Split(',');
            foreach (string temp in tempFriends)
            {
                if (!successfullyInvitedFriends.Contains(temp) && temp.notNullOrEmpty())
                {
                    successfullyInvitedFriends.Add(temp);
                }
            }
            Debug.Log("successfullyInvitedFriendscount: " + successfullyInvitedFriends.Count);
        }

        if (hardDisk.HasKey("unseenSuccessfullyInvitedFriends"))
        {
            string[] temps = hardDisk.GetData<string>("unseenSuccessfullyInvitedFriends").Split(',');
            foreach (string temp in temps)
            {
                if (!unseenSuccessfullyInvitedFriends.Contains(temp) && temp.notNullOrEmpty())
                {
                    unseenSuccessfullyInvitedFriends.Add(temp);
                }
            }
            Debug.Log("unseenSuccessfullyInvitedFriends: " + unseenSuccessfullyInvitedFriends.Count);
        }
    }

    void savePlayerPrefsData()
    {
        string saveString = string.Empty;
        int count = 0;
        // Joins each list with commas and no trailing separator, so [A, B] becomes "A,B" and an
        // empty list becomes the empty string; the Save at the end writes all three keys together.
        foreach (string temp in invitedFriends)
        {
            if (count != 0)
            {
                saveString += ",";
            }
            saveString += temp;
            count++;
        }
        DebugManager.Log(this, "saveString invitedFriends: " + saveString);
        hardDisk.SetData<string>("invitedFriends", saveString);

        saveString = string.Empty;
        count = 0;
        foreach (string temp in successfullyInvitedFriends)
        {
            if (count != 0)
            {
                saveString += ",";
            }
            saveString += temp;
            count++;
        }
        DebugManager.Log(this, "saveString successfullyInvitedFriends: " + saveString);
        hardDisk.SetData<string>("successfullyInvitedFriends", saveString);

        saveString = string.Empty;
        count = 0;
        foreach (string temp in unseenSuccessfullyInvitedFriends)
        {
            if (count != 0)
            {
                saveString += ",";
            }
            saveString += temp;
            count++;
        }
        DebugManager.Log(this, "saveString unseenSuccessfullyInvitedFriends: " + saveString);
        hardDisk.SetData<string>("unseenSuccessfullyInvitedFriends", saveString);

        hardDisk.Save();
    }

    /// <summary>
    /// Logs one event for the batch and one per uid, then starts one name lookup per uid; the lists
    /// change only when each reply reaches SaveInvitedFriendsName.
    /// </summary>
    public void friendsInvited(List<string> uids)
    {
        DebugManager.Log(this, "friendsInvited(List<string> uids)");

        EventTracker.LogEvent("UserInvitedFriends");
        foreach (string uid in uids)
        {
            EventTracker.LogEvent("FacebookFriendInvited");
            Singleton<OpenGraphManager>.instance.getUserFields(uid, "name", SaveInvitedFriendsName);
        }
    }



    /// <summary>
    /// A name already in either list stays where it is. Otherwise it goes to successful and unseen
    /// if a loaded friend has that name, or to pending if not.
    /// </summary>
    void SaveInvitedFriendsName(FBResult result)
    {
        if (result.Error == null)
        {

            Dictionary<string, object> dict = Json.Deserialize(result.Text) as Dictionary<string, object>;
            if (dict.ContainsKey("name"))
            {
                bool newFriend = false;
                string name = dict["name"].ToString();
                if (!successfullyInvitedFriends.Contains(name) && !invitedFriends.Contains(name))
                {
                    if (Singleton<FacebookFriends>.instance.getUserByName(name) != null)
                    {
                        successfullyInvitedFriends.Add(name);
                        unseenSuccessfullyInvitedFriends.Add(name);
                        EventTracker.LogEvent("FacebookFriendInvitedSuccessfully");
                        newFriend = true;
                    }
                    else
                    {
                        invitedFriends.Add(name);

                    }
                }



                // Saves and raises the count event even when the name was already known, so
                // listeners get the current count after every answered lookup.
                savePlayerPrefsData();
                if (successfullyInvitedFriendsEvent != null)
                {
                    successfullyInvitedFriendsEvent(getSuccessfullyInvitedFriendsCount());
                }

                if (newFriend && NewSuccesfullyInvitedFriendEvent != null)
                {
                    NewSuccesfullyInvitedFriendEvent();
                }
            }
        }
        else
        {
            Debug.Log(result.Error);
        }
    }

    void FriendsLoaded()
    {
        DebugManager.Log(this, "CheckFriendsData");

        // A pending name that matches a loaded friend moves from pending to successful and unseen;
        // it is removed from pending rather than kept in both.
        foreach (fbFriend fbFriend in Singleton<FacebookFriends>.instance.fbFriends.Values)
        {

            if (invitedFriends.Contains(fbFriend.name))
            {
                invitedFriends.Remove(fbFriend.name);
                successfullyInvitedFriends.Add(fbFriend.name);
                unseenSuccessfullyInvitedFriends.Add(fbFriend.name);
                EventTracker.LogEvent("FacebookFriendInvitedSuccessfully");
            }
        }

        // The count event fires after every load, even when nothing moved.
        if (successfullyInvitedFriendsEvent != null)
        {
            successfullyInvitedFriendsEvent(getSuccessfullyInvitedFriendsCount());
        }

        savePlayerPrefsData();

    }

    public int getInvitedFriendsCount()
    {
        return invitedFriends.Count;
    }

    public int getSuccessfullyInvitedFriendsCount()
    {
        return successfullyInvitedFriends.Count;
    }

    /// <summary>
    /// Returns the uid of the friend with the stored name (the name while that friend is not
    /// loaded); an index out of range gives an empty string.
    /// </summary>
    public string getSuccessfullyInvitedUidByIndex(int index)
    {
        int count = 0;
        foreach (string successfullyUid in successfullyInvitedFriends)
        {

            if (count == index)
            {
                fbFriend friend = Singleton<FacebookFriends>.instance.getUserByName(successfullyUid);
                return friend != null ? friend.uid : successfullyUid;
            }
            count++;
        }
        return string.Empty;
    }

    /// <summary>
    /// Returns the live list rather than a copy, so a caller that changes it also changes what the
    /// next save writes.
    /// </summary>
    public List<string> GetUnseenNewFriends()
    {
        return unseenSuccessfullyInvitedFriends;
    }

    public void ClearUnseenNewFriends()
    {
        unseenSuccessfullyInvitedFriends.Clear();

        savePlayerPrefsData();
    }
}
