/*
 * Tiles a sprite across the camera's view by creating copies on demand at multiples of unit_width
 * and caching them by x position. The source renderer is hidden and only supplies the sprite and
 * sorting settings. Each frame every cached piece is deactivated, then the pieces covering the
 * view plus one unit on each side are reactivated or created, and optionally shifted to scroll.
 */
using UnityEngine;
using System.Collections.Generic;

public class InfiniteHorizontalStrip : MonoBehaviour {
    public float scrollSpeed;
    public bool useHeight; 
    public float unit_width;
    
    SpriteRenderer spriteRenderer;
    
    Dictionary<float, GameObject> pieces = new Dictionary<float, GameObject>();

    void Start () {
        spriteRenderer = GetComponent<SpriteRenderer>();
        spriteRenderer.enabled = false;
        if( useHeight ) {
            unit_width = spriteRenderer.sprite.texture.height/100.0f;
        } else {
            // The 0.01 shrink makes neighbouring pieces overlap slightly; with useHeight the
            // texture height in pixels divided by 100 is used instead.
            unit_width = spriteRenderer.sprite.bounds.size.x - 0.01f;
        }
    }
    
    void Update () {
        Vector3[] corners = NGUITools.GetWorldCorners(Camera.main);
        Vector3 min = corners[0];
        min.x -= unit_width;
        Vector3 max = corners[3];
        max.x += unit_width;
        foreach( KeyValuePair<float, GameObject> pair in pieces ) {
            pair.Value.SetActive(false);
        }
        // Stepping by half a unit reaches every slot; each position snaps down, so with unit_width
        // 2 the positions -3, -2 and -1 map to slots -4, -2 and -2.
        for(float pos=min.x; pos <= max.x; pos += unit_width/2) {
            float posX = Mathf.Floor(pos/unit_width) * unit_width;
            fillPositionIfRequired(posX);
        }

    }
    
    void fillPositionIfRequired(float pos) {
        if( pieces.ContainsKey(pos) ) {
            pieces[pos].SetActive(true);
        } else {
            pieces.Add(pos, createNewPiece(pos));
        }
        if( scrollSpeed != 0) {
            Vector3 p = pieces[pos].transform.position;
            // Repeat wraps the offset into 0..unit_width, so pieces slide up to one width and jump
            // back, keeping the pattern continuous.
            p.x = pos + Mathf.Repeat(Time.time * scrollSpeed, unit_width);
            pieces[pos].transform.position = p;
        }
    }
    
    GameObject createNewPiece(float at) {
        GameObject go = new GameObject();
        go.name = gameObject.name + "_fill";
        // rendering
        SpriteRenderer r = go.AddComponent<SpriteRenderer>();
        r.sprite = spriteRenderer.sprite;
        r.sortingLayerName = spriteRenderer.sortingLayerName;
        r.sortingOrder = spriteRenderer.sortingOrder;
        // placement
        go.transform.parent = transform;
        go.transform.rotation = transform.rotation;
        go.transform.position = new Vector3(at,transform.position.y, transform.position.z);
        
        return go;
    }
}
