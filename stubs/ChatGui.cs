// Stand-in for the chat panel of Photon Chat's demo (ChatGui), which ChannelSelector finds; there is no chat server here.
using UnityEngine;
using UnityEngine.UI;

public class ChatGui : MonoBehaviour
{
    public Text CurrentChannelText;
    public string selectedChannelName;

    public void ShowChannel(string channelName)
    {
        selectedChannelName = channelName;
        CurrentChannelText.text = channelName;
    }
}
