/*
 * Shows or hides menu buttons by ad channel: contact-us for every channel but ChannelType_Mi,
 * privacy for ChannelType_Oppo and ChannelType_Vivo, and more-games for ChannelType_Oppo. Init
 * runs from Awake and sets the static instance. It needs AdManager to exist and the child paths
 * under Bg to match.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class NguiMenu : MonoBehaviour
{
    public static NguiMenu instance;

    public GameObject contactus;

    public GameObject privacybtn;

    public GameObject moregamesbtn;

    public void Awake()
    {
        Init();
    }

    public void Init()
    {
        instance = this;

        contactus = transform.Find("Bg/rightPanel/contactus").gameObject;

        // CurrentChannel is read only here, so a channel set later leaves the buttons as they are
        // now.
        contactus.SetActive(AdManager.Get().CurrentChannel != ChannelType.ChannelType_Mi);

        privacybtn = transform.Find("Bg/leftBg/privacybtn").gameObject;

        privacybtn.SetActive(AdManager.Get().CurrentChannel == ChannelType.ChannelType_Oppo || AdManager.Get().CurrentChannel == ChannelType.ChannelType_Vivo);

        moregamesbtn = transform.Find("Bg/leftBg/moregamesbtn").gameObject;

        moregamesbtn.SetActive(AdManager.Get().CurrentChannel == ChannelType.ChannelType_Oppo);
    }

    void Privacy()
    {
        // The panel goes under this menu's parent, at the origin with unit scale.
        var pc = Instantiate(Resources.Load<Transform>("prefab_ui_privacypanel"));

        pc.SetParent(transform.parent);
        pc.localPosition = Vector3.zero;
        pc.localScale = Vector3.one;
    }

    public void MoreGames()
    {
        AdManager.Get().MoreGames();
    }
}
