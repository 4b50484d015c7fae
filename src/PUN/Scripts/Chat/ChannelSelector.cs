/*
 * A UI item that labels its child Text with a chat channel name. When clicked, it asks the scene's
 * ChatGui to show that channel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ChannelSelector : MonoBehaviour, IPointerClickHandler
{
    public string Channel;

    public void SetChannel(string channel)
    {
        this.Channel = channel;
        var text = GetComponentInChildren<Text>();
        text.text = this.Channel;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // The scene is searched for ChatGui on every click, not cached.
        var chatGui = FindObjectOfType<ChatGui>();
        chatGui.ShowChannel(this.Channel);
    }
}
