/*
 * Sets the same channel-based button visibility for uGUI buttons, found by name in Start, and
 * connects their click handlers to the privacy panel and AdManager.MoreGames.
 */
using UnityEngine;
using UnityEngine.UI;

public class NovaMenu : MonoBehaviour
{
    GameObject contactUs;

    GameObject privacyBtn;

    GameObject moregamesBtn;

    void Start()
    {
        // GameObject.Find returns only active objects, so these must be active when Start runs.
        contactUs = GameObject.Find("contactus");

        contactUs.SetActive(AdManager.Get().CurrentChannel != ChannelType.ChannelType_Mi);

        privacyBtn = GameObject.Find("privacybtn");

        privacyBtn.SetActive(AdManager.Get().CurrentChannel == ChannelType.ChannelType_Oppo || AdManager.Get().CurrentChannel == ChannelType.ChannelType_Vivo);

        // The listener is added even to a hidden button; passing true lets the search include
        // inactive children.
        privacyBtn.GetComponentInChildren<Button>(true).onClick.AddListener(delegate {

            Privacy();
        });

        moregamesBtn = GameObject.Find("moregamesbtn");

        moregamesBtn.SetActive(AdManager.Get().CurrentChannel == ChannelType.ChannelType_Oppo);

        moregamesBtn.GetComponentInChildren<Button>(true).onClick.AddListener(delegate {

            MoreGames();
        });
    }

    void Privacy()
    {
        // The panel is spawned at the scene root, and PrivacyView closes it.
        Instantiate(Resources.Load("prefab_ui_privacypanel"));
    }

    void MoreGames()
    {
        AdManager.Get().MoreGames();
    }
}
