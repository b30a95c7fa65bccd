using UnityEngine;
using pririTo;

public class NotificationManager
{
    public class NotificationData
    {
        public Texture2D image;
        public string text;
    }

    public static string resourcePath = "notification";						// resource path to load assets from
    public static string notificationType = "listViewNotification";			// name of listview prefab to use for notifications
    /// <summary>
    /// This one parser is shared by all notifications because it is static.
    /// </summary>
    public static TextParser textParser = new TextParser();					// transforms number keys into formated text

    /// <summary>
    /// Only one notification can show at a time; a call made while one is active is dropped, not
    /// queued.
    /// </summary>
    private static ListView notification;										// active notification

    /// <summary>
    /// sets up the resource path to load assets from
    /// </summary>
    public static void setResourcePath(string path)
    {
        resourcePath = path;
    }

    /// <summary>
    /// sets up the prefab name of the listview to use for notifications
    /// </summary>
    public static void setNotificationType(string type)
    {
        notificationType = type;
    }

    /// <summary>
    /// shows a notification
    /// </summary>
    /// <param name="imageName">name of image asset</param>
    /// <param name="textId">name of language asset</param>
    /// <param name="seconds">time to show notification</param>
    public static void showNotification(string imageName, string textId, float seconds)
    {
        showNotification(imageName, string.Empty, textId, seconds);
    }

    /// <summary>
    /// deletes the notification
    /// </summary>
    public static void removeNotfication()
    {
        if (notification != null)
        {
            notification.destroyList();
        }
    }

    /// <summary>
    /// shows a notification with a prefix text before the text from a language asset
    /// </summary>
    /// <param name="imageName">name of image asset</param>
    /// <param name="textPrefix">text to show before the text from language assets</param>
    /// <param name="textId">name of language asset</param>
    /// <param name="seconds">time to show notification</param>
    public static void showNotification(string imageName, string textPrefix, string textId, float seconds)
    {
        if (notification == null)
        {
            NotificationData notifData = new NotificationData();

            notifData.image = Resources.Load(resourcePath + "/images/" + imageName) as Texture2D;
            // Fonts are swapped before the text is looked up, so the text is rendered in the font
            // of the current language.
            Singleton<langManager>.instance.swapFonts();
            notifData.text = textPrefix + Singleton<langManager>.instance.getText("dbox", textId, string.Empty);
            notifData.text = textParser.ParseText(notifData.text);
            notification = ListView.createListView(notificationType);
            notification.addElement(notifData);
            // Element positions are laid out once here, without any data update.
            notification.updatePosition();
            // The list clears its elements after the given seconds and then destroys itself a
            // second later, so with seconds equal to 0 it never goes away on its own.
            notification.destroyListAfter(seconds);
            if (notification.audio)
            {
                notification.audio.Play();
            }
        }
    }
}
