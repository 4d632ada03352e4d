/*
 * Lets the user draw colored rectangles over an image shown in a parent RawImage and keeps them as
 * sizes and positions scaled to that image. A template instance is cloned in one of two ways. A
 * drawable clone follows the mouse from press to release, then records itself in
 * LocalGallery.currentImageBlueCat.phobiaElements. A finished clone is rebuilt from stored values.
 * Clones are colored by their phobia type, and finished ones are tracked in the static
 * currentActiveRects list that DeleteRectangle and CleanRectList use. Stored values are the
 * bottom-left corner plus size, divided by image width or height, and DenormalizeToCenter turns
 * them back into center-based pixels.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[RequireComponent(typeof(Image))]
public class PhobiaRect : MonoBehaviour {

    /// <summary>
    /// None is the default type, and GetPhobiaColor leaves the color at its default for it.
    /// </summary>
    public enum PhobiaType
    {
        Arachnophobia,
        Carnophobia,
        Entomophobia,
        Cynophobia,
        Hematophobia,
        None
    }
    
    // Updating rectangle by mouse
    Vector2 downPos;
    /// <summary>
    /// Screen-pixel mouse positions: downPos is taken at the press, and upPos is taken on each held
    /// frame and at release.
    /// </summary>
    Vector2 upPos;
    
    /// <summary>
    /// Shared by every instance. A drawable rect joins the list only after a non-empty release, and
    /// a finished rect joins it once it is created.
    /// </summary>
    public static System.Collections.Generic.List<GameObject> currentActiveRects = new System.Collections.Generic.List<GameObject>();
    
    [SerializeField]
    public Color arachnophobiaColor;
    [SerializeField]
    public Color carnophobiaColor;
    [SerializeField]
    public Color entomophobiaColor;
    [SerializeField]
    public Color cynophobiaColor;
    [SerializeField]
    public Color hematophobiaColor;
    
    /// <summary>
    /// Both are filled in by Start, which InstantiateNewRect calls at once, so
    /// CreatingFinshedRectangle can use them on a new clone in the same call.
    /// </summary>
    private Image rectImage;
    private Sprite rectSprite;
    
    private RectTransform rectTransform;
    
    private PhobiaType phobiaRectType = PhobiaType.None;
    
    /// <summary>
    /// isActiveRect makes Update follow the mouse, and notFinishedRect marks a rect rebuilt from
    /// stored values. Start colors the rect only when one of them is set.
    /// </summary>
    private bool isActiveRect;
    private bool notFinishedRect;
    
    /// <summary>
    /// Set only by a press seen while active, so a hold or release that began before this rect was
    /// active is ignored.
    /// </summary>
    private bool isDragging;
    private bool show_debug_logs = false;
    
    /// <summary>
    /// There are several "unit normalizations" that can be used to normalize the units from pixels to a value from 0 to 1 that is 
    /// image resolution-ish independent (taking into account that the image still has to have the same aspect ratio). 
    /// When I refer to image resolution I mean the image that is shown on the device and overlaid with this UI.
    /// </summary>
    
    // XMin, YMin, Width, Height - that is X and Y are the middle pixel position of the rectangle in the image, with the center of the image being 0,0
    public Vector4 NormalizeRectangleMiddlePoint(RectTransform rectTransform, RawImage rawImage){
        // Worked example for an 800x600 image and a rect centered at (100, -50) with size 200x100:
        // the result is (0.125, -0.0833, 0.25, 0.1667). anchoredPosition is treated as the offset
        // from the image center.
        float imageWidth = rawImage.rectTransform.rect.width;
        float imageHeight = rawImage.rectTransform.rect.height;
        // A zero-sized image would make the divisions below infinite or NaN, so Vector4.zero is
        // returned instead.
        if(imageWidth == 0.0f){
            if(show_debug_logs){
                Debug.Log("NormalizeRectangleMiddlePoint. imageWidth is 0.0f");
            }
            return (Vector4.zero);
        }
        if(imageHeight == 0.0f){
            if(show_debug_logs){
                Debug.Log("NormalizeRectangleMiddlePoint. imageHeight is 0.0f");
            }
            return (Vector4.zero);
        }
        float xOffsetFromImageCenterPixels = rectTransform.anchoredPosition.x;
        float yOffsetFromImageCenterPixels = rectTransform.anchoredPosition.y;
        float rectWidthPixels = rectTransform.rect.width;
        float rectHeightPixels = rectTransform.rect.height;

        float xOffsetFromImageCenterNormalized = xOffsetFromImageCenterPixels / imageWidth;
        float yOffsetFromImageCenterNormalized = yOffsetFromImageCenterPixels / imageHeight;
        float rectWidthNormalized = rectWidthPixels / imageWidth;
        float rectHeightNormalized = rectHeightPixels / imageHeight;
        return new Vector4(xOffsetFromImageCenterNormalized, yOffsetFromImageCenterNormalized, rectWidthNormalized, rectHeightNormalized);
    }
    
    // XMin, YMin, Width, Height with 0, 0 in bottom left corner  0.0.0
    public Vector4 NormalizeRectangleBottomLeft(RectTransform rectTransform, RawImage rawImage){
        float imageWidth = rawImage.rectTransform.rect.width;
        float imageHeight = rawImage.rectTransform.rect.height;
        if(imageWidth == 0.0f){
            if(show_debug_logs){
                Debug.Log("NormalizeRectangleBottomLeft. imageWidth is 0.0f");
            }
            return (Vector4.zero);
        }
        if(imageHeight == 0.0f){
            if(show_debug_logs){
                Debug.Log("NormalizeRectangleBottomLeft. imageHeight is 0.0f");
            }
            return (Vector4.zero);
        }
        float xOffsetFromImageCenterPixels = rectTransform.anchoredPosition.x;
        float yOffsetFromImageCenterPixels = rectTransform.anchoredPosition.y;
        float rectWidthPixels = rectTransform.rect.width;
        float rectHeightPixels = rectTransform.rect.height;

		// MIDDLE CENTER PIXEL COORDINATES TO BOTTOM LEFT PIXEL COORDINATES
		float xOffsetFromBottomLeftPixels = xOffsetFromImageCenterPixels - (rectWidthPixels / 2.0f );		
		// For the example rect centered at (100, -50) with size 200x100, the corner is (0, -100)
		// from the image center.
		float yOffsetFromBottomLeftPixels = yOffsetFromImageCenterPixels - (rectHeightPixels / 2.0f );
		// Next step for the calculation might be moving the point from bottom left it to the image center
		float xOffsetFromImageCenterPixelsNew = xOffsetFromBottomLeftPixels + (imageWidth / 2.0f);		
		// Adding half the image size moves the origin to the image's bottom-left corner. For an
		// 800x600 image the corner becomes (400, 200).
		float yOffsetFromImageCenterPixelsNew = yOffsetFromBottomLeftPixels + (imageHeight / 2.0f);		
		
        float xOffsetFromImageCenterNormalized = xOffsetFromImageCenterPixelsNew / imageWidth;
        float yOffsetFromImageCenterNormalized = yOffsetFromImageCenterPixelsNew / imageHeight;
        float rectWidthNormalized = rectWidthPixels / imageWidth;
		float rectHeightNormalized = rectHeightPixels / imageHeight;
			
        // For this example the result is (0.5, 0.333, 0.25, 0.1667). Each value lies in 0..1 when
        // the rect is inside the image.
        return new Vector4(xOffsetFromImageCenterNormalized, yOffsetFromImageCenterNormalized, rectWidthNormalized, rectHeightNormalized);
    }
    
    /// <summary>
    /// You then need to transform the normalized image position back to image position pixels when you need pixels. For example for export.
    /// </summary>
    public Vector4 DenormalizeToCenter(Vector4 bluecatElementNormalized, RawImage rawImage){
        // Inverse of NormalizeRectangleBottomLeft. The input is a normalized bottom-left corner
        // plus size, and the output is a center offset and size in pixels for anchoredPosition and
        // sizeDelta.
        float imageWidth = rawImage.rectTransform.rect.width;
        float imageHeight = rawImage.rectTransform.rect.height;
        if(imageWidth == 0.0f){
            if(show_debug_logs){
                Debug.Log("NormalizeRectangleBottomLeft. imageWidth is 0.0f");
            }
            return (Vector4.zero);
        }
        if(imageHeight == 0.0f){
            if(show_debug_logs){
                Debug.Log("NormalizeRectangleBottomLeft. imageHeight is 0.0f");
            }
            return (Vector4.zero);
        }
        float xOffsetFromImageCenterNormalized = bluecatElementNormalized.x;
        float yOffsetFromImageCenterNormalized = bluecatElementNormalized.y;
        float rectWidthNormalized = bluecatElementNormalized.z;
        float rectHeightNormalized = bluecatElementNormalized.w;

		// move bottom left based on normalized input
		float xOffsetFromImageCenterPixelsNew = xOffsetFromImageCenterNormalized * imageWidth;
		float yOffsetFromImageCenterPixelsNew = yOffsetFromImageCenterNormalized * imageHeight;
		// Tracing (0.5, 0.333, 0.25, 0.1667) on an 800x600 image gives a corner at (400, 200) and
		// a size of 200x100.
		float rectWidthPixels = rectWidthNormalized * imageWidth;
		float rectHeightPixels = rectHeightNormalized * imageHeight;
        
        float xOffsetFromBottomLeftPixels = xOffsetFromImageCenterPixelsNew - (imageWidth / 2.0f);
		float yOffsetFromBottomLeftPixels = yOffsetFromImageCenterPixelsNew - (imageHeight / 2.0f);
		// Next step for the calculation might be moving the point from bottom left it to the image center
		float xOffsetFromImageCenter = xOffsetFromBottomLeftPixels + (rectWidthPixels / 2.0f);		
		float yOffsetFromImageCenter = yOffsetFromBottomLeftPixels + (rectHeightPixels / 2.0f);
		
		// Taking away half the image and adding half the rect gives (100, -50, 200, 100), which is
		// the rect the example started from.
		return new Vector4(xOffsetFromImageCenter, yOffsetFromImageCenter, rectWidthPixels, rectHeightPixels);
    }

	
    /// <summary>
    /// Runs when Unity starts the component and also when InstantiateNewRect calls it directly.
    /// </summary>
    public void Start(){        
        rectImage = GetComponent<Image>();
        rectTransform = rectImage.GetComponent<RectTransform>();        
        
        // Change sprite to color based on _phobiaRectType
        if (isActiveRect || notFinishedRect)
        {
            Color rectColor = GetPhobiaColor(phobiaRectType);
			
            // A single pixel in the phobia color, turned into a sprite, lets the Image fill the
            // whole rect with that color.
            Texture2D tex = new Texture2D(1, 1);

            tex.SetPixel(0, 0, rectColor);
            tex.Apply();
			
            rectSprite = Sprite.Create(tex, new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
            rectImage.sprite = rectSprite;
        }
    }
    
    void Update(){
        if (isActiveRect)
        {
            // Only the first press is handled here. The image is shown from that point, and size
            // and position follow on later frames.
            if (Input.GetMouseButtonDown(0))
            {
                downPos = Input.mousePosition;
                isDragging = true;
                rectImage.enabled = true;
            }

            if (Input.GetMouseButton(0) && isDragging)
            {
                upPos = Input.mousePosition;
                UpdateRectByMousePositions();
            }

            // On release the rect stops following the mouse for good, because isActiveRect becomes
            // false.
            if (Input.GetMouseButtonUp(0) && isDragging)
            {
                upPos = Input.mousePosition;

                isActiveRect = false;
                isDragging = false;
                UpdateRectByMousePositions();

                RawImage rawImage = transform.parent.GetComponent<RawImage>();
                
                PhobiaButtonColorChanger.ResetAllPhobiasButtons();

                // Without a parent RawImage, the rect stays on screen but is neither tracked nor
                // stored.
                if (rawImage == null) {
                    if(show_debug_logs){
                        Debug.Log("PhobiaRect: rawImage is null!");
                    }
                    return;
                }

                // A click without a drag leaves a zero width or height, so that object is thrown
                // away instead of being stored.
                if (rectTransform.sizeDelta.x == 0 || rectTransform.sizeDelta.y == 0) {
                    Destroy(gameObject);
                    return;
                }
                    
                currentActiveRects.Add(gameObject);
                
                Vector4 normalized = NormalizeRectangleBottomLeft(rectTransform, rawImage);
                                   
                // The name is the lowercased type name, for example "arachnophobia".
                // DeleteRectangle matches names ignoring case, so it still finds this entry.
                LocalGallery.currentImageBlueCat.phobiaElements.Add(new NamedRect(phobiaRectType.ToString().ToLower(), normalized.x, normalized.y, normalized.z, normalized.w, false));
                 
            }
        }
        
        // When show_debug_logs is on, each rect, active or not, prints both normalizations every
        // frame.
        if(show_debug_logs){
            Vector4 norm1 = NormalizeRectangleMiddlePoint(rectTransform, transform.parent.gameObject.GetComponent<RawImage>());
            print("PhobiaRect: NormalizeRectangle: " + norm1.ToString());

            Vector4 norm2 = NormalizeRectangleBottomLeft(rectTransform, transform.parent.gameObject.GetComponent<RawImage>());
            print("PhobiaRect: NormalizeRectangleBottomLeft: " + norm2.ToString());

        }

        
    }
    
    // Instantiate already existing PhobiaRect
    public void InstantiateNewRect(PhobiaType _phobiaRectType, bool isCheckBox)
    {        
        // A true isCheckBox builds a rect that only shows its color and never follows the mouse. A
        // false one builds a rect the user draws next.
        if (isCheckBox) {
            isActiveRect = false;
            notFinishedRect = true;
        } else {
            isActiveRect = true;
            notFinishedRect = false;
        }
        
        phobiaRectType = _phobiaRectType;
        Start();
    }
    
    // Instantiate and keep track of them via the currentActiveRects list
    public void CreatingDrawableRectangle(PhobiaType _phobiaRectType){
        // The clone goes under the same parent as this instance, so it overlays the same RawImage.
        // It is tracked only after a non-empty release in Update.
        GameObject phobiaRectObject = Instantiate(gameObject, transform.parent);
        
        PhobiaRect newPhobiaRect = phobiaRectObject.GetComponent<PhobiaRect>();
        newPhobiaRect.InstantiateNewRect(_phobiaRectType, false);
    }
    
    /// <summary>
    /// The four values are in the form NormalizeRectangleBottomLeft produces. Only
    /// currentActiveRects is updated here; phobiaElements is left as is.
    /// </summary>
    public void CreatingFinshedRectangle(PhobiaRect.PhobiaType _phobiaRectType, float bottomLeftX, float bottomLeftY, float width, float height)
    {
        GameObject phobiaRectObject = Instantiate(gameObject, transform.parent);

        PhobiaRect newPhobiaRect = phobiaRectObject.GetComponent<PhobiaRect>();
        if(newPhobiaRect == null){
            Debug.LogError("newRect does not have a PhobiaRect component!");
            return;
        }
        newPhobiaRect.InstantiateNewRect(_phobiaRectType, true);

        RawImage rawImage = transform.parent.GetComponent<RawImage>();
        // If the parent has no RawImage, the clone stays in place with its template size and
        // position and is not tracked.
        if (rawImage == null) {
            Debug.LogError("Parent does not have a RawImage component!");
            return;
        }
        
        Vector4 normalized = DenormalizeToCenter(new Vector4(bottomLeftX, bottomLeftY, width, height), rawImage);

        RectTransform newRectTransform = newPhobiaRect.rectTransform;
        newRectTransform.anchoredPosition = new Vector2(normalized.x, normalized.y);
        newRectTransform.sizeDelta = new Vector2(normalized.z, normalized.w);
        
        // Shown at once, because a finished rect has no mouse press to enable its image.
        newPhobiaRect.rectImage.enabled = true;
        currentActiveRects.Add(phobiaRectObject);
    }

    // Remove rect from both list
    public void DeleteRectangle(PhobiaType _phobiaRectType)
    {
        // Matches entries whose name is the type name in any case.
        Predicate<NamedRect> listSearch = delegate (NamedRect p) {return String.Equals(p.Name, _phobiaRectType.ToString(), StringComparison.OrdinalIgnoreCase);};
        System.Collections.Generic.List<NamedRect> queryList = LocalGallery.currentImageBlueCat.phobiaElements.FindAll (listSearch);
        
        // Remove last phobia with right name and size bigger then zero
        for (int stopIndex = queryList.Count - 1; stopIndex >= 0; stopIndex--) {
            if (!queryList [stopIndex].Bounds.Equals (Rect.zero)) {
                LocalGallery.currentImageBlueCat.phobiaElements.Remove (queryList [stopIndex]);
                break;
            }
        }
        
        // Separately from the entry above, this removes and destroys the most recently tracked
        // rect of this type, and only one such rect.
        for (int i = currentActiveRects.Count-1; i >= 0; i--)
        {
            PhobiaRect activePhobiaRect = currentActiveRects[i].GetComponent<PhobiaRect>();
            if (activePhobiaRect != null && activePhobiaRect.phobiaRectType.Equals(_phobiaRectType))
            {
                // This local refers to the tracked rect, not to this component's own object.
                GameObject gameObject = currentActiveRects[i];
                currentActiveRects.Remove( gameObject );
                Destroy(gameObject);
                break;
            }
        }
    }
    
    public static void CleanRectList(){
        // Unity's Destroy takes effect at the end of the frame, so the list does not change while
        // it is iterated. Clear then empties it. phobiaElements is not touched.
        foreach (var gameObj in currentActiveRects) {
            Destroy (gameObj);
        }
        currentActiveRects.Clear();
    }
    
    private void UpdateRectByMousePositions(){
        RectTransform parentRect = transform.parent.GetComponent<RectTransform>();

        Vector2 localPointDown;
        // A null camera turns screen points into the parent's local space as on a Screen Space
        // Overlay canvas.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(parentRect, downPos, null, out localPointDown);
        // Clamping keeps both corners, and so the whole rect, inside the parent's bounds.
        localPointDown = ClampToRect(localPointDown, parentRect.rect);

        Vector2 localPointUp;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(parentRect, upPos, null, out localPointUp);
        localPointUp = ClampToRect(localPointUp, parentRect.rect);

        // The absolute difference lets a drag in any direction work. For example, a press at (-50,
        // 20) and a release at (30, -40) give a size of (80, 60) and a center of (-10, -10).
        Vector2 size = new Vector2(Mathf.Abs(localPointDown.x - localPointUp.x), Mathf.Abs(localPointDown.y - localPointUp.y));
        Vector2 centerPos = (localPointDown + localPointUp) / 2;

        rectTransform.sizeDelta = size;
        rectTransform.anchoredPosition = centerPos;
    }
    
    private Vector2 ClampToRect(Vector2 point, Rect bounds){
        float x = Mathf.Clamp(point.x, bounds.xMin, bounds.xMax);
        float y = Mathf.Clamp(point.y, bounds.yMin, bounds.yMax);
        
        return new Vector2(x, y);
    }   
    
    private Color GetPhobiaColor(PhobiaType _phobiaRectType){
        Color returnColor = new Color();
        
        // Switches on the phobiaRectType field. Any type not listed keeps the default Color.
        switch (phobiaRectType) {
            case PhobiaType.Arachnophobia:
                returnColor = arachnophobiaColor;
                break;
            case PhobiaType.Carnophobia:
                returnColor = carnophobiaColor;
                break;
            case PhobiaType.Cynophobia:
                returnColor = cynophobiaColor;
                break;
            case PhobiaType.Entomophobia:
                returnColor = entomophobiaColor;
                break;
            case PhobiaType.Hematophobia:
                returnColor = hematophobiaColor;
                break;
            case PhobiaType.None:
                break;
        }
        
        return returnColor;
    }

}
