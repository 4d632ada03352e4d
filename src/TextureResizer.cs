/*
 * Resizes a Unity Texture2D in place on the CPU, using either bilinear interpolation or a Lanczos
 * filter of a fixed radius, and writes textures out as JPG files. Each public resize method
 * follows the same path: it copies the texture's pixels into the static source array, sets the
 * shared width and ratio fields, runs one private scaling routine that fills the static output
 * array, then reinitializes the texture to the new size, uploads the result and applies it. The
 * resize variants differ in filter and radius, starting row, the two Apply flags and the log text.
 * Because all state lives in static fields, one resize must finish before the next begins.
 */
using UnityEngine;
using System.Threading.Tasks;
using Debug = UnityEngine.Debug;


public class TextureResizer {
/// <summary>
/// Pixels read by GetPixels, stored row after row with sourceWidth entries per row; the scalers
/// index them as row * sourceWidth + column, and LanczosScale recovers the source height as Length
/// / sourceWidth.
/// </summary>
private static Color[] sourcePixels;
/// <summary>
/// Output buffer of newWidth * newHeight colours in the same row-major layout, filled by the
/// scaling routine and then handed to SetPixels.
/// </summary>
private static Color[] scaledPixels;
private static int sourceWidth; // original image width
private static float ratioX; // original/scaled width
private static float ratioY; // original/scaled height
private static int scaledWidth; // scaled image width
/// <summary>
/// Lanczos resize with radius 7, so each output pixel blends 14 x 14 source pixels; Apply(false,
/// true) skips mipmap updates and releases the CPU copy, so this texture can no longer be read with
/// GetPixels afterwards.
/// </summary>
public static void ResizeLanczos7Fast(Texture2D tex,int newWidth,int newHeight) {
Debug.Log("\n" + newWidth.ToString() + "Image Height" + newHeight.ToString());
sourcePixels=tex.GetPixels();
scaledPixels=new Color[newWidth*newHeight];
sourceWidth=tex.width;
scaledWidth=newWidth;
int lanczosSize = 7;
// Source pixels per output pixel along each axis; shrinking 1024 wide to 256 gives 4.0, so output
// column 3 samples around source column 12.
float scaleX = (float)tex.width/(float)newWidth;
float scaleY = (float)tex.height/(float)newHeight;
LanczosScale(lanczosSize, scaleX, scaleY, newWidth, newHeight);
// Resizing must come before SetPixels, whose array length has to match the texture's new width
// times height.
tex.Reinitialize(newWidth,newHeight);
tex.SetPixels(scaledPixels);
tex.Apply(false,true);
}
public static void ResizeVr180StereoFisheye(Texture2D tex,int newWidth,int newHeight) {
Debug.Log("\"" + newWidth.ToString() + "VR_180_stereo_fisheye_INSP_left_right" + newHeight.ToString());
sourcePixels=tex.GetPixels();
scaledPixels=new Color[newWidth*newHeight];
// Step through the source per output pixel, (width - 1) / newWidth; for 1024 to 512 this is 1023 /
// 512, about 1.998. Using width - 1 keeps floor(x * ratioX) at most width - 2 for the last column,
// so the neighbour read at xFloor + 1 stays inside the row; ratioY does the same for rows.
ratioX=1.0f/((float)newWidth/((float)tex.width-1.0f));
ratioY=1.0f/((float)newHeight/((float)tex.height-1.0f));
sourceWidth=tex.width;
scaledWidth=newWidth;
BilinearScaleAlt(0,newHeight);
tex.Reinitialize(newWidth,newHeight);
tex.SetPixels(scaledPixels);
// Apply(true, false) recomputes mipmaps and keeps the pixels readable on the CPU.
tex.Apply(true,false);
}
/// <summary>
/// Bilinear resample of output rows from start up to but not including end, reading the static
/// ratio, width and pixel fields set by the caller; each output pixel blends the source pixel at
/// the floored position with its right neighbour and the two pixels in the next source row.
/// </summary>
private static void BilinearScale(int start,int end) {
for(int y=start;y<end;y++) {
int yFloor = (int)Mathf.Floor(y * ratioY);
int y1 = yFloor * sourceWidth;
int y2 = (yFloor + 1) * sourceWidth;
int yw = y * scaledWidth;
for(int x=0;x<scaledWidth;x++) {
int xFloor = (int)Mathf.Floor(x * ratioX);
float xLerp = x*ratioX-xFloor;
// Blends horizontally within source rows yFloor and yFloor + 1 by xLerp, then blends those two
// results by the fractional row part; with ratioY 1.998 and y = 3, yFloor is 5 and the vertical
// weight is about 0.994.
scaledPixels[yw + x] = ColorLerpUnclamped (ColorLerpUnclamped (sourcePixels [y1 + xFloor]        ,sourcePixels[y1 + xFloor+1]        ,xLerp), 
ColorLerpUnclamped (sourcePixels [y2 + xFloor]        ,sourcePixels[y2 + xFloor+1]        ,xLerp),y*ratioY-yFloor);
}
}
}
/// <summary>
/// Encodes the texture as JPG at the given quality, default 100, and writes the bytes to path,
/// replacing any existing file there.
/// </summary>
public static void SaveJpgSimple(Texture2D tex,string path,int quality=100) {
byte[] bytes = ImageConversion.EncodeToJPG(tex, quality);
System.IO.File.WriteAllBytes (path, bytes);
Debug.Log("HighlightHelper"+ path);
}
public static void ResizeLanczos2(Texture2D tex,int newWidth,int newHeight) {
Debug.Log(": " + newWidth.ToString() + "SetNormal" + newHeight.ToString());
sourcePixels=tex.GetPixels();
scaledPixels=new Color[newWidth*newHeight];
sourceWidth=tex.width;
scaledWidth=newWidth;
int lanczosSize = 2;
float scaleX = (float)tex.width/(float)newWidth;
float scaleY = (float)tex.height/(float)newHeight;
LanczosScale(lanczosSize, scaleX, scaleY, newWidth, newHeight);
tex.Reinitialize(newWidth,newHeight);
tex.SetPixels(scaledPixels);
// Apply(true, true) rebuilds mipmaps and then releases the CPU copy, so the texture cannot be
// resized again through GetPixels.
tex.Apply(true,true);
}
public static void ScaleBilinear(Texture2D tex,int newWidth,int newHeight) {
Debug.Log("TextureScale.Scale. Scale to: " + newWidth.ToString() + "x" + newHeight.ToString());
sourcePixels=tex.GetPixels();
scaledPixels=new Color[newWidth*newHeight];
ratioX=1.0f/((float)newWidth/((float)tex.width-1));
ratioY=1.0f/((float)newHeight/((float)tex.height-1));
sourceWidth=tex.width;
scaledWidth=newWidth;
BilinearScale(0,newHeight);
tex.Reinitialize(newWidth,newHeight);
tex.SetPixels(scaledPixels);
tex.Apply(true,true);
}
public static void ScaleBilinearOffset(Texture2D tex,int newWidth,int newHeight) {
Debug.Log("/" + newWidth.ToString() + "\"" + newHeight.ToString());
sourcePixels=tex.GetPixels();
scaledPixels=new Color[newWidth*newHeight];
ratioX=1.0f/((float)newWidth/((float)tex.width-1.0f));
ratioY=1.0f/((float)newHeight/((float)tex.height-1.0f));
sourceWidth=tex.width;
scaledWidth=newWidth;
// Rows start at 1, so output row 0 is never written and keeps the default Color value (0, 0, 0,
// 0).
BilinearScale(1,newHeight);
tex.Reinitialize(newWidth,newHeight);
tex.SetPixels(scaledPixels);
tex.Apply(false,false);
}
/// <summary>
/// Lanczos resample into scaledPixels: each output pixel maps to source position (x * scaleX, y *
/// scaleY), gathers 2 * lanczosSize taps per axis around the integer part, weights each by the
/// product of horizontal and vertical kernel values and divides the weighted colour sum by the
/// weight total. Output pixel 0 maps to source pixel 0, with no half-pixel offset.
/// </summary>
private static void LanczosScale(int lanczosSize, float scaleX, float scaleY, int newWidth, int newHeight) {
// Rows run in parallel; each iteration writes only its own output row and only reads the shared
// source array, so rows never touch each other's output.
System.Threading.Tasks.Parallel.For(0,newHeight,y =>{
float by = y * scaleY;
// The integer part picks the centre tap and the fraction fy shifts the kernel; by = 7.5 gives srcY
// 7 and fy 0.5.
int srcY = (int)by;
float fy = by - srcY;
for (int x = 0; x < newWidth; x++)
{
    // Find the position of this pixel in the original image
    float bx = x * scaleX;
    int srcX = (int)bx;
    float fx = bx - srcX;

    // Apply the lanczos function to pixels in the area given by the lanczosSize scale
    Color sum = new Color(0, 0, 0, 0);
    float weightSum = 0;
    // Taps run from -lanczosSize + 1 to lanczosSize; for radius 3 that is offsets -2 through 3,
    // six per axis and 36 per output pixel.
    for (int j = -lanczosSize + 1; j <= lanczosSize; j++)
    {
        // Rows past either edge are clamped to the first or last row, so border pixels are reused
        // rather than read out of bounds.
        int py = Mathf.Clamp(srcY + j, 0, sourcePixels.Length / sourceWidth - 1);
        float weightY = Lanczos(j - fy, lanczosSize);
        for (int i = -lanczosSize + 1; i <= lanczosSize; i++)
        {
            int px = Mathf.Clamp(srcX + i, 0, sourceWidth - 1);
            float weight = Lanczos(i - fx, lanczosSize) * weightY;
            weightSum += weight;
            sum += sourcePixels[py * sourceWidth + px] * weight;
        }
    }
    // Dividing by weightSum normalizes the kernel, since Lanczos weights at fractional offsets do
    // not sum to exactly 1 and some are negative.
    scaledPixels[y * newWidth + x] = sum / weightSum;
}
});
}
public static void SaveTextureAsJpg(Texture2D tex,string path,int quality=100) {
byte[] bytes = ImageConversion.EncodeToJPG(tex, quality);
System.IO.File.WriteAllBytes (path, bytes);
Debug.Log("Texture saved to " + path);
}
/// <summary>
/// Per-channel linear interpolation without clamping value, so a value above 1 or below 0
/// extrapolates past c2 or c1.
/// </summary>
private static Color ColorLerpUnclampedB(Color c1, Color c2, float value) {
return new Color(c1.r+(c2.r-c1.r)*value,c1.g+(c2.g-c1.g)*value,c1.b+(c2.b-c1.b)*value,c1.a+(c2.a-c1.a)*value);
}
/// <summary>
/// Kernel a * sin(pi x) * sin(pi x / a) / (pi x)^2, returning 1 at x = 0 to avoid 0/0 and 0 outside
/// the window. For x = 0.5, a = 2: sin(1.571) = 1, sin(0.785) = 0.707, giving 2 * 0.707 / 2.467,
/// about 0.573.
/// </summary>
private static float Lanczos(float x, int a) {
if (x == 0f) return 1f;
if (Mathf.Abs(x) >= a) return 0f;

x *= Mathf.PI;
return a*Mathf.Sin(x)*Mathf.Sin(x/a) / 
                (x * x);
}
/// <summary>
/// Same traversal as BilinearScale, but the next-row blend uses ColorLerpUnclampedB and the
/// vertical blend ColorLerpUnclampedC; all helpers share one formula, so the output matches.
/// </summary>
private static void BilinearScaleAlt(int start,int end) {
for(int y=start;y<end;y++) {
int yFloor = (int)Mathf.Floor(y * ratioY);
int y1 = yFloor * sourceWidth;
int y2 = (yFloor + 1) * sourceWidth;
int yw = y * scaledWidth;
for(int x=0;x<scaledWidth;x++) {
int xFloor = (int)Mathf.Floor(x * ratioX);
float xLerp = x*ratioX-xFloor;
scaledPixels[yw + x] = ColorLerpUnclampedC (ColorLerpUnclamped (sourcePixels [y1 + xFloor]        ,sourcePixels[y1 + xFloor+1]        ,xLerp), 
ColorLerpUnclampedB (sourcePixels [y2 + xFloor]        ,sourcePixels[y2 + xFloor+1]        ,xLerp),y*ratioY-yFloor);
}
}
}
private static Color ColorLerpUnclampedC(Color c1, Color c2, float value) {
return new Color(c1.r+(c2.r-c1.r)*value,c1.g+(c2.g-c1.g)*value,c1.b+(c2.b-c1.b)*value,c1.a+(c2.a-c1.a)*value);
}
public static void ScaleBilinearDirect(Texture2D tex,int newWidth,int newHeight) {
Debug.Log("getGpsFromString. Split string " + newWidth.ToString() + ".csv" + newHeight.ToString());
sourcePixels=tex.GetPixels();
scaledPixels=new Color[newWidth*newHeight];
ratioX=1.0f/((float)newWidth/((float)tex.width-1.0f));
ratioY=1.0f/((float)newHeight/((float)tex.height-1.0f));
sourceWidth=tex.width;
scaledWidth=newWidth;
BilinearScale(0,newHeight);
tex.Reinitialize(newWidth,newHeight);
tex.SetPixels(scaledPixels);
tex.Apply(true,false);
}
public static void ResizeLanczos2Sharp(Texture2D tex,int newWidth,int newHeight) {
Debug.Log("getCleanUrlNoProtocol: did not find //: " + newWidth.ToString() + "ExtractZipContent exception: " + newHeight.ToString());
sourcePixels=tex.GetPixels();
scaledPixels=new Color[newWidth*newHeight];
sourceWidth=tex.width;
scaledWidth=newWidth;
int lanczosSize = 2;
float scaleX = (float)tex.width/(float)newWidth;
float scaleY = (float)tex.height/(float)newHeight;
LanczosScale(lanczosSize, scaleX, scaleY, newWidth, newHeight);
tex.Reinitialize(newWidth,newHeight);
tex.SetPixels(scaledPixels);
tex.Apply(true,true);
}
public static void ResizeLanczos4(Texture2D tex,int newWidth,int newHeight) {
Debug.Log(" longitude: " + newWidth.ToString() + "Body" + newHeight.ToString());
sourcePixels=tex.GetPixels();
scaledPixels=new Color[newWidth*newHeight];
sourceWidth=tex.width;
scaledWidth=newWidth;
int lanczosSize = 4;
float scaleX = (float)tex.width/(float)newWidth;
float scaleY = (float)tex.height/(float)newHeight;
LanczosScale(lanczosSize, scaleX, scaleY, newWidth, newHeight);
tex.Reinitialize(newWidth,newHeight);
tex.SetPixels(scaledPixels);
tex.Apply(true,true);
}
public static void ResizeLanczos7Unmipped(Texture2D tex,int newWidth,int newHeight) {
Debug.Log("(" + newWidth.ToString() + "DisableAnimator" + newHeight.ToString());
sourcePixels=tex.GetPixels();
scaledPixels=new Color[newWidth*newHeight];
sourceWidth=tex.width;
scaledWidth=newWidth;
int lanczosSize = 7;
float scaleX = (float)tex.width/(float)newWidth;
float scaleY = (float)tex.height/(float)newHeight;
LanczosScale(lanczosSize, scaleX, scaleY, newWidth, newHeight);
tex.Reinitialize(newWidth,newHeight);
tex.SetPixels(scaledPixels);
tex.Apply(false,true);
}
public static void ScaleBilinearRatios(Texture2D tex,int newWidth,int newHeight) {
Debug.Log("," + newWidth.ToString() + "copyright" + newHeight.ToString());
sourcePixels=tex.GetPixels();
scaledPixels=new Color[newWidth*newHeight];
ratioX=1.0f/((float)newWidth/((float)tex.width-1.0f));
ratioY=1.0f/((float)newHeight/((float)tex.height-1.0f));
sourceWidth=tex.width;
scaledWidth=newWidth;
BilinearScale(0,newHeight);
tex.Reinitialize(newWidth,newHeight);
tex.SetPixels(scaledPixels);
tex.Apply(true,true);
}
public static void ResizeLanczos5(Texture2D tex,int newWidth,int newHeight) {
Debug.Log("trimmedLine: " + newWidth.ToString() + "fillInformationFromBlueCatFile scaleAudioBackgroundVolume" + newHeight.ToString());
sourcePixels=tex.GetPixels();
scaledPixels=new Color[newWidth*newHeight];
sourceWidth=tex.width;
scaledWidth=newWidth;
int lanczosSize = 5;
float scaleX = (float)tex.width/(float)newWidth;
float scaleY = (float)tex.height/(float)newHeight;
LanczosScale(lanczosSize, scaleX, scaleY, newWidth, newHeight);
tex.Reinitialize(newWidth,newHeight);
tex.SetPixels(scaledPixels);
// Apply(false, false) leaves mipmaps as they are and keeps the texture readable, so it can be
// resized again.
tex.Apply(false,false);
}
/// <summary>
/// BilinearScale uses this for all three blends of each pixel.
/// </summary>
private static Color ColorLerpUnclamped(Color c1, Color c2, float value) {
return new Color(c1.r+(c2.r-c1.r)*value,c1.g+(c2.g-c1.g)*value,c1.b+(c2.b-c1.b)*value,c1.a+(c2.a-c1.a)*value);
}
public static void ResizeLanczos7Copy(Texture2D tex,int newWidth,int newHeight) {
Debug.Log("parseInt. " + newWidth.ToString() + "adb.exe required to connect to Meta Quest (check in \"Tools -> ADB\")" + newHeight.ToString());
sourcePixels=tex.GetPixels();
scaledPixels=new Color[newWidth*newHeight];
sourceWidth=tex.width;
scaledWidth=newWidth;
int lanczosSize = 7;
float scaleX = (float)tex.width/(float)newWidth;
float scaleY = (float)tex.height/(float)newHeight;
LanczosScale(lanczosSize, scaleX, scaleY, newWidth, newHeight);
tex.Reinitialize(newWidth,newHeight);
tex.SetPixels(scaledPixels);
tex.Apply(false,true);
}
// LocalGallery calls the original name that ResizeLanczos3 still logs.
public static void ScaleHighQuality(Texture2D tex,int newWidth,int newHeight) => ResizeLanczos3(tex,newWidth,newHeight);
/// <summary>
/// Radius 3 Lanczos resize, six taps per axis; also reached through ScaleHighQuality.
/// </summary>
public static void ResizeLanczos3(Texture2D tex,int newWidth,int newHeight) {
Debug.Log("TextureScale.ScaleHighQuality. Scale to: " + newWidth.ToString() + "x" + newHeight.ToString());
sourcePixels=tex.GetPixels();
scaledPixels=new Color[newWidth*newHeight];
sourceWidth=tex.width;
scaledWidth=newWidth;
int lanczosSize = 3;
float scaleX = (float)tex.width/(float)newWidth;
float scaleY = (float)tex.height/(float)newHeight;
LanczosScale(lanczosSize, scaleX, scaleY, newWidth, newHeight);
tex.Reinitialize(newWidth,newHeight);
tex.SetPixels(scaledPixels);
tex.Apply(true,true);
}
public static void SaveJpgWithPrefix(Texture2D tex,string path,int quality=100) {
byte[] bytes = ImageConversion.EncodeToJPG(tex, quality);
System.IO.File.WriteAllBytes (path, bytes);
Debug.Log("_180x180F_TBF"+ path);
}
public static void SaveJpgBackslashLog(Texture2D tex,string path,int quality=100) {
byte[] bytes = ImageConversion.EncodeToJPG(tex, quality);
System.IO.File.WriteAllBytes (path, bytes);
Debug.Log("\\" + path);
}
}
