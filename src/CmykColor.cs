/*
 * Stores a colour as cyan, magenta, yellow, black and alpha, and converts it to and from Unity's
 * RGB Color.
 */
using UnityEngine;
public class CmykColor
{
public CmykColor()
{
}
public CmykColor(Color color)
{
SetCmykFromRgb16(color);
}
public CmykColor(float Cyan,float Magenta,float Yellow,float Black)
{
this.Cyan = Mathf.Clamp01(Cyan);
this.Magenta = Mathf.Clamp01(Magenta);
this.Yellow = Mathf.Clamp01(Yellow);
this.Black = Mathf.Clamp01(Black);
Alpha = 1f;
}
public CmykColor(float Cyan,float Magenta,float Yellow,float Black,float Alpha)
{
this.Cyan = Mathf.Clamp01(Cyan);
this.Magenta = Mathf.Clamp01(Magenta);
this.Yellow = Mathf.Clamp01(Yellow);
this.Black = Mathf.Clamp01(Black);
this.Alpha = Mathf.Clamp01(Alpha);
}
public void SetCmykFromRgb16(Color color)
{
// Black is one minus the brightest channel, e.g. (0.5, 0.25, 0) gives K 0.5, C 0, M 0.5, Y 1.
float max = Mathf.Max(Mathf.Max(color.r, color.g), color.b);
Black = 1f - max;
// Pure black has max 0, so the inks are zeroed rather than divided by zero.
if (max == 0f)
{
Cyan = Magenta = Yellow = 0f;
}
else
{
Cyan = (max - color.r) / max;
Magenta = (max - color.g) / max;
Yellow = (max - color.b) / max;
}
Alpha = color.a;
}
public Color ConvertToRgb20()
{
// Each channel is its ink's complement scaled by one minus black.
return new Color{r = (1f - Cyan)*(1f-Black),g = (1f - Magenta)*(1f-Black),b = (1f - Yellow)*(1f-Black),a = Alpha};
}
public float Cyan;
public float Magenta;
public float Yellow;
public float Black;
public float Alpha;
}
