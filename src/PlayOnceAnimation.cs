/*
 * Destroys its game object when something calls KillMe.
 */
using UnityEngine;

public class PlayOnceAnimation : MonoBehaviour {

    void Start () {
    }

    public void KillMe() {
        Destroy(this.gameObject);
    }

    void Update () {
    }
}
