/*
 * Converts colors between Unity's sRGB Color and CIE L*a*b* values held in four public fields.
 * SetLabFromSrgb linearizes each channel, multiplies by an RGB-to-XYZ matrix, divides X and Z by
 * the reference white and applies the cube-root Lab function; ToSrgbFromLab runs these steps
 * backwards. Only the float-argument constructors clamp their inputs.
 */
using UnityEngine;

/// <summary>
/// Color in CIE L*a*b* space with alpha, convertible from and to sRGB.
/// </summary>
public class LabColor
{
	public float Lightness;
	public float ChromaA;
	public float ChromaB;
	public float Alpha;
	/// <summary>
	/// Leaves every field zero, so Alpha is 0 until set.
	/// </summary>
	public LabColor()
	{
	}
	public LabColor (Color color) {
		SetLabFromSrgb(color);
	}
	/// <summary>
	/// Example: white (1,1,1) stays 1 after linearizing, the matrix yields about the white point,
	/// normalization gives about 1 each, so Lightness is 100 and both chroma values about 0.
	/// </summary>
	public void SetLabFromSrgb (Color color) {
		Matrix4x4 matrix=new Matrix4x4();
		matrix.SetColumn(0,new Vector4(0.4124564f, 0.2126729f, 0.0193339f, 0f));
		matrix.SetColumn(1,new Vector4(0.3575761f, 0.7151522f, 0.1191920f, 0f));
		matrix.SetColumn(2,new Vector4(0.1804375f, 0.0721750f, 0.9503041f, 0f));
		matrix.SetColumn(3,new Vector4(0f, 0f, 0f, 1f));
		// Below epsilon the cube root gives way to the linear segment (kappa*t+16)/116, which
		// meets it at the threshold.
		float epsilon=0.008856000f;
		float kappa=903.3000f;
		var linear=(Vector4)color;
		if (linear.x <= 0.04045000f){
			linear.x=linear.x/12.92000f;
		} else {
			linear.x=Mathf.Pow((linear.x + 0.05500000f) / 1.055000f, 2.400000f);
		}
		if (linear.y <= 0.04045000f){
			linear.y=linear.y/12.92000f;
		} else {
			linear.y=Mathf.Pow((linear.y + 0.05500000f) / 1.055000f, 2.400000f);
		}
		if (linear.z <= 0.04045000f){
			linear.z=linear.z/12.92000f;
		} else {
			linear.z=Mathf.Pow((linear.z + 0.05500000f) / 1.055000f, 2.400000f);
		}
		linear=matrix * linear;
		linear.x=linear.x/0.9504560f;
		linear.z=linear.z/1.088754f;
		if (linear.x > epsilon){
			linear.x=Mathf.Pow(linear.x, 0.3333333f);
		} else {
			linear.x=(kappa * linear.x + 16.00000f) / 116.0000f;
		}
		if (linear.y > epsilon){
			linear.y=Mathf.Pow(linear.y, 0.3333333f);
		} else {
			linear.y=(kappa * linear.y + 16.00000f) / 116.0000f;
		}
		if (linear.z > epsilon){
			linear.z=Mathf.Pow(linear.z, 0.3333333f);
		} else {
			linear.z=(kappa * linear.z + 16.00000f) / 116.0000f;
		}
		Lightness=116.0000f * linear.y - 16.00000f;
		ChromaA=500.0000f * ( linear.x - linear.y);
		ChromaB=200.0000f * ( linear.y - linear.z);
		Alpha=color.a;
	}
	public LabColor(float lightness, float chromaA, float chromaB) {
		// Alpha defaults to opaque here.
		Lightness = Mathf.Clamp (lightness, 0.000000f, 100.0000f);
		ChromaA = Mathf.Clamp (chromaA, -128.0000f, 127.0000f);
		ChromaB = Mathf.Clamp (chromaB, -128.0000f, 127.0000f);
		Alpha = 1.000000f;
	}
	public Color ToSrgbFromLab () {
		Matrix4x4 matrix;
		matrix=new Matrix4x4();
		matrix.SetColumn(0,new Vector4(3.2404542f, -0.9692660f, 0.0556434f, 0f));
		matrix.SetColumn(1,new Vector4(-1.5371385f, 1.8760108f, -0.2040259f, 0f));
		matrix.SetColumn(2,new Vector4(-0.4985314f, 0.0415560f, 1.0572252f, 0f));
		matrix.SetColumn(3,new Vector4(0f, 0f, 0f, 1f));
		float epsilon=0.008856000f;
		float kappa=903.3000f;
		var xyz=new Vector4();
		xyz.w=1f;
		// y holds f(Y) first, and z and x are derived from it before it is overwritten, so this
		// order must stay.
		xyz.y=(Lightness + 16.00000f) / 116.0000f;
		xyz.z=xyz.y - ChromaB / 200.0000f;
		xyz.x=ChromaA / 500.0000f + xyz.y;
		if (Mathf.Pow(xyz.x, 3.000000f) > epsilon){
			xyz.x=Mathf.Pow(xyz.x, 3.000000f);
		} else {
			xyz.x=(116.0000f * xyz.x - 16.00000f) / kappa;
		}
		// kappa*epsilon is about 8, so Y is chosen from Lightness rather than from cubing f(Y).
		if (Lightness > kappa * epsilon){
			xyz.y=Mathf.Pow((Lightness + 16.00000f) / 116.0000f, 3.000000f);
		} else {
			xyz.y=Lightness / kappa;
		}
		if (Mathf.Pow(xyz.z, 3.000000f) > epsilon){
			xyz.z=Mathf.Pow(xyz.z, 3.000000f);
		} else {
			xyz.z=(116.0000f * xyz.z - 16.00000f) / kappa;
		}
		xyz.x=xyz.x * 0.9504560f;
		xyz.z=xyz.z * 1.088754f;
		xyz=matrix * xyz;
		// 0.4166667 is 1/2.4, inverting the linearizing curve.
		if (xyz.x <= 0.0031308f){
			xyz.x=12.92000f * xyz.x;
		} else {
			xyz.x=1.055000f * Mathf.Pow(xyz.x, 0.4166667f) - 0.055f;
		}
		if (xyz.y <= 0.0031308f){
			xyz.y=12.92000f * xyz.y;
		} else {
			xyz.y=1.055000f * Mathf.Pow(xyz.y, 0.4166667f) - 0.055f;
		}
		if (xyz.z <= 0.0031308f){
			xyz.z=12.92000f * xyz.z;
		} else {
			xyz.z=1.055000f * Mathf.Pow(xyz.z, 0.4166667f) - 0.055f;
		}
		// Clamp01 clips out-of-gamut channels, so a round trip may not return the same Lab values;
		// Alpha is not clamped.
		return new Color(){r = Mathf.Clamp01(xyz.x), g = Mathf.Clamp01(xyz.y), b = Mathf.Clamp01(xyz.z), a = Alpha};
	}
	public LabColor (float lightness, float chromaA, float chromaB, float alpha) {
		Lightness = Mathf.Clamp (lightness, 0.000000f, 100.0000f);
		ChromaA = Mathf.Clamp (chromaA, -128.0000f, 127.0000f);
		ChromaB = Mathf.Clamp (chromaB, -128.0000f, 127.0000f);
		// Unlike the three-argument form, alpha is clamped to 0..1.
		this.Alpha = Mathf.Clamp01(alpha);
	}
}
