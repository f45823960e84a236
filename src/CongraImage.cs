/*
 * Plays a one-time pop-in on the object's scale. Start shrinks it to zero. Update then grows it
 * past full size to targetScale, shrinks it back to 1 and stops. The growth step gets bigger each
 * frame, while the shrink reuses the last step without growing it, so the shrink takes only a
 * frame or two.
 */
using UnityEngine;

public class CongraImage : MonoBehaviour {

    private enum ACT_STATE {
        ACT_STATE_NONE,
        ACT_STATE_SCALE_UP,
        ACT_STATE_SCALE_DOWN,
        ACT_STATE_END
    }

    public float targetScale = 1.2f;
    public float acceleration = 0.1f;
    public float scaleAmount;

    private ACT_STATE actState;

    // Use this for initialization
    void Start () {
        // z stays 1 so that only x and y animate.
        this.gameObject.transform.localScale = new Vector3(0f, 0f, 1f);
        actState = ACT_STATE.ACT_STATE_SCALE_UP;
    }
	
	// Update is called once per frame
	void Update () {
        switch (actState)
        {
            case ACT_STATE.ACT_STATE_NONE:
                break;
            case ACT_STATE.ACT_STATE_SCALE_UP:
                // scaleAmount accumulates, so from 0 with acceleration 0.1 the scale goes 0.1,
                // 0.3, 0.6, 1.0, 1.5 and is clamped to 1.2 on the fifth frame.
                scaleAmount += acceleration;

                Vector3 vec = gameObject.transform.localScale;
                this.gameObject.transform.localScale = new Vector3(vec.x + scaleAmount, vec.y + scaleAmount, 1f);

                if (this.gameObject.transform.localScale.x >= targetScale) {
                    this.gameObject.transform.localScale = new Vector3(targetScale, targetScale, 1f);
                    actState = ACT_STATE.ACT_STATE_SCALE_DOWN;
                }
                
                break;
            case ACT_STATE.ACT_STATE_SCALE_DOWN:
                Vector3 vecScaleDown = gameObject.transform.localScale;
                // The step is no longer increased here, so in the trace above the scale drops by
                // 0.5 from 1.2 to 0.7 and is snapped to 1 at once.
                this.gameObject.transform.localScale = new Vector3(vecScaleDown.x - scaleAmount, vecScaleDown.y - scaleAmount, 1f);

                if (this.gameObject.transform.localScale.x <= 1.0f) {
                    this.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
                    actState = ACT_STATE.ACT_STATE_END;
                }
                break;
            case ACT_STATE.ACT_STATE_END:
                break;
        }
	}
}
