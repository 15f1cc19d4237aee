using UnityEngine;
using UnityEngine.UI;

public class BatConfigeration : MonoBehaviour
{
    public Image BoarderImage;
    public Image BatImage;
    public Image TextImage;
    public Text _TitleTxt;

    /// <summary>
    /// Public field, not static, so each component holds only a reference to itself once Awake has
    /// run.
    /// </summary>
    public BatConfigeration Instance;

    [Header("BAT CONFIGERATION")]
    public Text MYNAME;
    public string MyName = string.Empty;
    public int mfGrip;
    public int mfWeight;
    public int mfEfficiancy;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Expects val on a 0–255 scale, so 127.5 gives alpha 0.5.
    /// </summary>
    public void SetAlpha(float val)
    {
        Color col = gameObject.GetComponent<Image>().color;
        col.a = val/255;

        Color titleCol = Color.black;
        titleCol.a = val / 255;

        gameObject.GetComponent<Image>().color = col;
        // The three child images take the root image's whole colour, tint included, not just its
        // alpha.
        BoarderImage.GetComponent<Image>().color = col;
        BatImage.GetComponent<Image>().color = col;
        TextImage.GetComponent<Image>().color = col;
        // The title is always drawn black, whatever its previous colour.
        _TitleTxt.GetComponent<Text>().color = titleCol;
    }
}
