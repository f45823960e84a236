/*
 * Floating combo and score popup. scoreSet fills the texts and starts it. Each Update then moves
 * it up and, after alphaStartDelay, changes alpha by addAlpha per game-timer second. It destroys
 * the popup when the combo text's alpha reaches 0.
 */
using System.Collections.Generic;
using UnityEngine;

public class addScore : MonoBehaviour
{
    public TextMesh comboTextMesh;
    public TextMesh scoreTextMesh;
    public float addY;
    public float addAlpha;

    float actStartTime;

    public float alphaStartDelay = 1f;

    int comboNo;

    public List<Color> comboColorList= new List<Color>();

    // Start is called before the first frame update
    void Start()
    {
    }
    Color getRainbow(float value)
    {
        Color color = new Color();
        // Each channel is a cosine with amplitude 2 and one cycle per unit of value, shifted by 0,
        // 2 and 4 radians; alpha is left at 0 and not used.
        color.r = 2 * Mathf.Cos(Mathf.PI * 6 * value / 3.0f);
        color.g = 2 * Mathf.Cos(Mathf.PI * 6 * value / 3.0f + 2.0f);
        color.b = 2 * Mathf.Cos(Mathf.PI * 6 * value / 3.0f + 4.0f);

        return(color);
    }
    float rainbowValue;

    // Update is called once per frame
    void Update()
    {
        Vector3 pos = gameObject.transform.position;
        float dAlp = 0;

        gameObject.transform.position = new Vector3(pos.x, pos.y+addY* MultipleTimer.Instance.channel[(int)MultipleTimer.CHANNEL.CHANNEL_GAME].deltaTime, 0);
        if(MultipleTimer.Instance.channel[(int)MultipleTimer.CHANNEL.CHANNEL_GAME].time>=(actStartTime+alphaStartDelay))
        {
            dAlp = addAlpha* MultipleTimer.Instance.channel[(int)MultipleTimer.CHANNEL.CHANNEL_GAME].deltaTime;
        }
        // Combo n takes comboColorList[n-1] for n up to the list length, so combo must be at least
        // 1. Higher combos cycle the rainbow, three cycles per second.
        if (comboNo <= comboColorList.Count)
        {
            comboTextMesh.color = new Color(comboColorList[comboNo - 1].r, comboColorList[comboNo - 1].g, comboColorList[comboNo - 1].b, comboTextMesh.color.a + dAlp);
        }
        else
        {
            rainbowValue += 3 * MultipleTimer.Instance.channel[(int)MultipleTimer.CHANNEL.CHANNEL_GAME].deltaTime;
            Color rbColor = getRainbow(rainbowValue);
            comboTextMesh.color = new Color(rbColor.r, rbColor.g, rbColor.b, comboTextMesh.color.a + dAlp);
        }
        scoreTextMesh.color = new Color(scoreTextMesh.color.r, scoreTextMesh.color.g, scoreTextMesh.color.b, scoreTextMesh.color.a + dAlp);
        // Only the combo text's alpha decides destruction, so addAlpha must be negative for the
        // popup to go away.
        if (comboTextMesh.color.a<= 0)
        {
            Destroy(gameObject);
        }
    }
    /// <summary>
    /// A Vector3 passed in loses its z, and z is set to 0.
    /// </summary>
    public void scoreSet(Vector2 pos, int combo,int score)
    {
        comboNo = combo;
        comboTextMesh.text = "COMBO " + combo.ToString();
        scoreTextMesh.text = "29 × " + combo.ToString();
        actStartTime = MultipleTimer.Instance.channel[(int)MultipleTimer.CHANNEL.CHANNEL_GAME].time;
        gameObject.transform.position = new Vector3(pos.x, pos.y , 0);
        gameObject.SetActive(true);
    }

}
