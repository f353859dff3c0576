// Stand-in for the NGUI widget library: widgets with alpha and text, buttons, a toggle, event delegates and two helpers.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour {
    public float alpha = 1;
}

public class UISprite : UIWidget { }

public class UILabel : UIWidget {
    public string text = "";
}

public class UIPanel : MonoBehaviour {
    public float alpha = 1;
}

// A touch on the button is the host sending OnClick to its object.
public class UIButton : MonoBehaviour {
    public List<EventDelegate> onClick = new List<EventDelegate>();

    void OnClick() {
        if (enabled) {
            EventDelegate.Execute(onClick);
        }
    }
}

public class UIToggle : MonoBehaviour {
    public List<EventDelegate> onChange = new List<EventDelegate>();
    bool state;

    public bool value {
        get { return state; }
        set {
            if (state != value) {
                state = value;
                EventDelegate.Execute(onChange);
            }
        }
    }

    void OnClick() {
        if (enabled) {
            value = !value;
        }
    }
}

[Serializable]
public class EventDelegate {
    public delegate void Callback();

    Callback callback;

    public static void Add(List<EventDelegate> list, Callback callback) {
        list.Add(new EventDelegate { callback = callback });
    }

    public static void Execute(List<EventDelegate> list) {
        foreach (EventDelegate d in list.ToArray()) {
            d.callback();
        }
    }
}

public static class NGUITools {
    public static GameObject AddChild(GameObject parent, GameObject prefab) {
        GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab, Vector3.zero, Quaternion.identity);
        go.transform.parent = parent.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        return go;
    }

    // Bottom-left, top-left, top-right and bottom-right of the camera's view, in world space.
    public static Vector3[] GetWorldCorners(Camera camera) {
        Vector3 c = camera.transform.position;
        Vector2 e = camera.extents;
        return new[] {
            new Vector3(c.x - e.x, c.y - e.y, c.z), new Vector3(c.x - e.x, c.y + e.y, c.z),
            new Vector3(c.x + e.x, c.y + e.y, c.z), new Vector3(c.x + e.x, c.y - e.y, c.z)
        };
    }
}
