/*
 * Sets Menu.privacyIsShowing while the privacy panel exists, then clears it and destroys the panel
 * when the confirm button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrivacyView : MonoBehaviour
{
    Button confirmbtn;

    void Awake()
    {
        Menu.privacyIsShowing = true;

        confirmbtn = transform.Find("popup/confirmbtn").GetComponent<Button>();

        confirmbtn.onClick.AddListener(delegate {

            Menu.privacyIsShowing = false;

            Destroy(gameObject);
        });
    }
}
