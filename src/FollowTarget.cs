/*
 * Eases this object toward a target each frame, keeping a fixed offset and its own starting z.
 * While a shake timer runs it adds random jitter; Game.ShakeCamera starts the shake through Shake.
 */
using UnityEngine;

public class FollowTarget : MonoBehaviour {
    public Transform target;
    public Vector3 offset;
    public bool setOffsetOnStart = true;
    float zValue;
    [Range(0,1)]
    public float step = 0.1f;
    
    Vector3 prev_pos;
    
    void Start() {
        zValue = transform.position.z;
        if( setOffsetOnStart ) {
            offset.x = target.position.x - transform.position.x;
            offset.y = target.position.y - transform.position.y;
        }
    }
    
    float shake_t;
    float shake_i;
    
    public void Shake(float t, float i) {
        this.shake_t = t;
        this.shake_i = i;
    }
    
    void Update() {
        Vector3 position = transform.position;
        // When the target is gone, the last computed position is reused, so the follower settles
        // where the target was.
        Vector3 target_position = target == null ? prev_pos : target.position - offset;
        prev_pos = target_position;
        position.z = zValue;
        target_position.z = zValue;

        Vector2 shakeVector = Vector2.zero;
        if( shake_t > 0) {
            shakeVector = UnityEngine.Random.insideUnitCircle*shake_i;
            shake_t -= Time.deltaTime;
        }
        transform.position = Vector3.Lerp(position, target_position+(Vector3)shakeVector, step);
    }
}
