/*
 * Shows a logout button only while GooglePlayServices reports a signed-in user (is_auth 1),
 * rechecking every quarter second. Clicking signs out and hides the button immediately.
 */
using UnityEngine;
using System.Collections;

public class GooglePlayLogoutButton : MonoBehaviour {
    UISprite sprite;
    UIButton button;
    // Use this for initialization
    void Start() {
        this.button = GetComponent<UIButton>();
        this.sprite = GetComponent<UISprite>();
        StartCoroutine(DoUpdate());
        EventDelegate.Add(button.onClick, DoLogout);
    }
    
    void SetEnabled(bool state) {
        button.enabled = state;
        sprite.enabled = state;
    }
    
    public void DoLogout() {
        GooglePlayServices.Logout();
        // Logout already sets is_auth to 0, so the next poll keeps the button hidden.
        SetEnabled(false);
    }
    
    IEnumerator DoUpdate() {
        while(true) {
            SetEnabled(GooglePlayServices.is_auth == 1);
            yield return new WaitForSeconds(0.25f);
        }
    }
}
