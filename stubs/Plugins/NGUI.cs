// Stand-ins for NGUI's UILabel and UISprite: behaviours that hold what they show; nothing is drawn,
// the host prints them.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
    public int fontSize;
}

public class UISprite : MonoBehaviour
{
    public string spriteName = "";
    public float alpha = 1;
    public int width, height;

    public void SetDimensions(int w, int h)
    {
        width = w;
        height = h;
    }
}
