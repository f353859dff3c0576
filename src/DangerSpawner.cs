/*
 * Spawns missiles, and sometimes coins, at random points inside a box above this object while a
 * round is running. A coroutine started in Start wakes every interval seconds and checks
 * Game.isStarted and Game.isOver. It then places prefabs at SpawnPoint, which samples the SpawnBox
 * rectangle; the editor draws that rectangle as a translucent gizmo.
 */
using UnityEngine;
using System.Collections;

public class DangerSpawner : MonoBehaviour {
    public GameObject missilePrefab;
    public GameObject coinPrefab;
    [Range(0f,0.25f)]
    public float coinChance;
    [Range(0f,10f)]
    public float extraWidth;
    public int maxCoins = 6;

    
    [Range(0f,10f)]
    public float height = 1;
    [Range(0f,10f)]
    public float offsetY = 1;
    [Range(0f,5f)]
    public float interval = 5f;

    void Start () {
        StartCoroutine(SpawnDanger());
    }
    
    IEnumerator SpawnDanger() {
        while(true) {
            yield return new WaitForSeconds(interval);
            if( Game.isStarted && !Game.isOver ) {
                Instantiate(missilePrefab, SpawnPoint, Quaternion.identity);
                // A coin needs both a random roll below coinChance and fewer than maxCoins live
                // coins, so with coinChance 0.1 about one missile in ten brings a coin.
                if( Random.Range(0f,1f) < coinChance && Coin.Count < maxCoins ) {
                    Instantiate(coinPrefab, SpawnPoint, Quaternion.identity);
                }
            }
        }
    }
    
    void Update () {
    
    }
    
    void OnDrawGizmos() {
        Color color = Color.red;
        color.a = 0.1f;
        Gizmos.color = color;
        Gizmos.DrawCube(SpawnBox.center, SpawnBox.size);
    }
    
    Rect SpawnBox { 
        get {
            // Dividing pixel sizes by 100 treats 100 pixels as one world unit, so at 1080 pixels
            // high the box centre sits 5.4 + offsetY above this object.
            Vector3 offset = new Vector3(0,UnityEngine.Camera.main.pixelHeight/200f + offsetY);
            Vector3 center = transform.position + offset;
            
            Vector2 size = new Vector2(UnityEngine.Camera.main.pixelWidth/100f + this.extraWidth, height);
            
            return new Rect(center.x - size.x/2f, center.y - size.y/2f, size.x, size.y);
        }
    }
    
    Vector3 SpawnPoint {
        get {
            Rect r = SpawnBox;
            return new Vector3(Random.Range(r.xMin, r.xMax), Random.Range(r.yMin, r.yMax), 0);
        }
    }
}
