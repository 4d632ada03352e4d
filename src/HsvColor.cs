/*
 * Holds a color as a hue in degrees plus saturation, value and alpha from 0 to 1, and converts it
 * from and to Unity's RGB Color. The constructors clamp their inputs into those ranges, but the
 * public fields can be set to any value directly. FromRgb34 fills all four fields from a Color,
 * and ToRgb08 builds a Color from the current fields.
 */
using UnityEngine;
using static UnityEngine.Mathf;

public class HsvColor
{
   public float Hue, Saturation, Value, Alpha;

   /// <summary>
   /// Leaves every field at zero, so Alpha is 0 and the color is fully transparent black.
   /// </summary>
   public HsvColor()
   {
   }

   public HsvColor(float hue, float saturation, float value)
   {
        Hue = Mathf.Clamp(hue, 0, 360);
        Saturation = Mathf.Clamp01(saturation);
        Value = Mathf.Clamp01(value);
        Alpha = 1;
   }

   public HsvColor(float hue, float saturation, float value, float alpha)
   {
        Hue = Mathf.Clamp(hue, 0, 360);
        Saturation = Mathf.Clamp01(saturation);
        Value = Mathf.Clamp01(value);
        Alpha = Mathf.Clamp01(alpha);
   }

   public HsvColor(Color color)
   {
        FromRgb34(color);
   }

   public void FromRgb34(Color color)
   {
        float min = Min(Min(color.r, color.g), color.b);
        float max = Max(Max(color.r, color.g), color.b);
        float delta = max - min;
        if (delta == 0)
        {
            Hue = 0;
        }
        else if (max == color.r)
        {
            Hue = ((color.g - color.b) / delta % 6) * 60;
        }
        else if (max == color.g)
        {
            Hue = ((color.b - color.r) / delta + 2) * 60;
        }
        else if (max == color.b)
        {
            Hue = ((color.r - color.g) / delta + 4) * 60;
        }
        
        Hue = Repeat(Hue, 360);

        if (max == 0)
        {
            Saturation = 0;
        }
        else
        {
            Saturation = delta / max;
        }

        Value = max;
        Alpha = color.a;
   }

   public Color ToRgb08()
   {
        Color color = new Color()
        {
            a = Alpha
        };

        float chroma = Value * Saturation;
        // x is the middle channel before the offset. For hue 330 with saturation and value at 1, x
        // = 1 - |5.5 % 2 - 1| = 0.5, which gives (1, 0, 0.5).
        float x = chroma * (1 - Abs(Hue / 60 % 2 - 1));
        float m = Value - chroma;

        // This writes back to the field, so a hue of exactly 360 is stored as 0 after this call.
        if (Hue == 360)
        {
            Hue = 0;
        }
        if (Hue < 60)
        {
            color.r = chroma;
            color.g = x;
            color.b = 0;
        }
        else if (Hue < 120)
        {
            color.r = x;
            color.g = chroma;
            color.b = 0;
        }
        else if (Hue < 180)
        {
            color.r = 0;
            color.g = chroma;
            color.b = x;
        }
        else if (Hue < 240)
        {
            color.r = 0;
            color.g = x;
            color.b = chroma;
        }
        else if (Hue < 300)
        {
            color.r = x;
            color.g = 0;
            color.b = chroma;
        }
        else if (Hue < 360)
        {
            color.r = chroma;
            color.g = 0;
            color.b = x;
        }

        // Adding m lifts all channels so that the largest one equals Value.
        color.r += m;
        color.g += m;
        color.b += m;

        return color;
   }
}
