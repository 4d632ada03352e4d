/*
 * A Unity color picker panel keeps one chosen color in several forms at once: RGB, HSV, Lab, hex
 * and CMYK, plus a separate alpha. Whichever control the user touches converts its input into one
 * form and derives the rest. That control can be the 2D pick area, the 1D pick bar, a text field,
 * the eyedropper, the swatch or a public property. SetInputFields and SetGraphics then push the
 * result back out to every field and to the pick controls. The flags _isTextInputting,
 * _isPickAreaPicking and _isPickBarPicking stop these write-backs from re-entering the handlers or
 * overwriting the control that started the change. Mode toggles pick which channel lives on the
 * bar and which two span the area.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ColorPickerUtil
{
    /// <summary>
    /// Initialize runs from Awake, so all listener wiring happens once per component. Every color
    /// change funnels through SetColorFromPicking or one of the SetNew*Color methods, and each of
    /// these ends by calling SetInputFields and then SetGraphics.
    /// </summary>
    public class ColorPicker : MonoBehaviour
    {
        //モードのEnum定義
        public enum ColorPickerMode
        {
            /// <summary>
            /// In each mode the named channel is driven by the pick bar and the other two channels
            /// of that space span the pick area. For example, in HSV_H the bar gives hue and the
            /// area gives saturation (x) and value (y).
            /// </summary>
            HSV_H, HSV_S, HSV_V, RGB_R, RGB_G, RGB_B, Lab_L, Lab_a, Lab_b
        }

        /// <summary>
        /// Selects the mapping used by both SetColorFromPicking and SetGraphics. Initialize copies
        /// it to the pick bar and area, and SetMode changes it at run time.
        /// </summary>
        [SerializeField] ColorPickerMode mode;

        [SerializeField] Image newColorImage;
        [SerializeField] Image currentColorImage;

        [Header("Picking Components")]
        [SerializeField] PickArea pickArea;
        [SerializeField] PickBar pickBar;
        [SerializeField] Slider alphaSlider;
        [SerializeField] Eyedropper eyedropper;
        [SerializeField] ColorSwatch colorSwatch;

        [Header("Input Fields")]
        [SerializeField] InputField input_HSV_H;
        [SerializeField] InputField input_HSV_S;
        [SerializeField] InputField input_HSV_V;
        [SerializeField] InputField input_RGB_R;
        [SerializeField] InputField input_RGB_G;
        [SerializeField] InputField input_RGB_B;
        [SerializeField] InputField input_Lab_L;
        [SerializeField] InputField input_Lab_a;
        [SerializeField] InputField input_Lab_b;
        [SerializeField] InputField input_CMYK_C;
        [SerializeField] InputField input_CMYK_M;
        [SerializeField] InputField input_CMYK_Y;
        [SerializeField] InputField input_CMYK_K;
        [SerializeField] InputField input_Hex;
        [SerializeField] InputField input_Alpha;

        [Header("Mode Toggles")]
        [SerializeField] Toggle toggle_HSV_H;
        [SerializeField] Toggle toggle_HSV_S;
        [SerializeField] Toggle toggle_HSV_V;
        [SerializeField] Toggle toggle_RGB_R;
        [SerializeField] Toggle toggle_RGB_G;
        [SerializeField] Toggle toggle_RGB_B;
        [SerializeField] Toggle toggle_Lab_L;
        [SerializeField] Toggle toggle_Lab_a;
        [SerializeField] Toggle toggle_Lab_b;

        [Header("End Pick Events")]
        [SerializeField] Button endPickButton;
        /// <summary>
        /// Fired with RgbaColor, so the listener receives the RGB of newColor combined with the
        /// separate alpha field.
        /// </summary>
        public ColorPickerColorEvent onEndPick;  //ピッキング終了時のイベント、InspectorのEvent関数でバインドする

        [SerializeField] Button cancelButton;
        public UnityEngine.Events.UnityEvent onCancel;  //キャンセル時のイベント、InspectorのEvent関数でバインドする

        /// <summary>
        /// Set while this class writes text into input fields or sets the alpha slider value. Every
        /// text and slider handler returns early while it is true, so programmatic updates are not
        /// parsed back as user input.
        /// </summary>
        bool _isTextInputting = false;
        bool _isPickBarPicking = false; //PickBarへの反映をスキップさせるために使うフラグ
        bool _isPickAreaPicking = false; //PickAreaへの反映をスキップさせるために使うフラグ
        //新しく選択された色
        HsvColor _newHSVColor;
        /// <summary>
        /// Cached conversions of newColor. Each setter keeps the representation it was given
        /// exactly and derives the others, so a typed hue or Lab value is not re-rounded by a round
        /// trip through RGB.
        /// </summary>
        LabColor _newLabColor;
        HexColor _newHexColor;
        CmykColor _newCMYKColor;
        /// <summary>
        /// Alpha is kept in the separate alpha field; any alpha stored in newColor is ignored by
        /// RgbaColor and by the displayed swatch.
        /// </summary>
        Color newColor;
        Color currentColor;
        /// <summary>
        /// Ranges 0 to 1 and is shown in the alpha field as a percentage, so 0.5 displays as "50".
        /// </summary>
        float alpha = 1f;

        /// <summary>
        /// ピッカーの中の新しく選択された色をアルファ付き <see cref="Color"/> 形式で取得・設定する
        /// </summary>
        public Color RgbaColor
        {
            // Recombines the RGB of newColor with the separate alpha, so the alpha of whatever
            // Color was passed to SetNewRGBColor never leaks out here.
            get { return new Color(newColor.r, newColor.g, newColor.b, alpha); }
            set
            {
                alpha = value.a;
                // The flag makes OnValueChangedAlphaSlider and OnInputAlpha return early, so
                // setting the slider and text here doesn't re-enter the alpha handlers.
                _isTextInputting = true;
                if (alphaSlider != null)
                    alphaSlider.value = alpha;
                if (input_Alpha != null)
                    input_Alpha.text = (alpha * 100f).ToString("0");
                _isTextInputting = false;
                // The alpha is already stored, so SetNewRGBColor only has to refresh the
                // RGB-derived forms and the display.
                SetNewRGBColor(value);
            }
        }
        /// <summary>
        /// Setting the current color also replaces the new color through SetNewRGBColor. The
        /// current-color swatch is only repainted inside SetInputFields.
        /// </summary>
        public Color CurrentColor { get { return currentColor; } set { currentColor = value; SetNewRGBColor(value); } }

        /// <summary>
        /// Each of these getters rebuilds the cached value with the shared alpha attached. The
        /// setters route to the matching SetNew method, which keeps the given value and derives the
        /// other forms from it.
        /// </summary>
        public HsvColor HsvValue { get { return new HsvColor(_newHSVColor.Hue, _newHSVColor.Saturation, _newHSVColor.Value, alpha); } set { SetNewHSVColor(value); } }
        public LabColor LabValue { get { return new LabColor(_newLabColor.Lightness, _newLabColor.ChromaA, _newLabColor.ChromaB, alpha); } set { SetNewLabColor(value); } }
        public HexColor HexValue { get { return new HexColor(_newHexColor.HexCode, alpha); } set { SetNewHexColor(value); } }
        public CmykColor CmykValue { get { return new CmykColor(_newCMYKColor.Cyan, _newCMYKColor.Magenta, _newCMYKColor.Yellow, _newCMYKColor.Black, alpha); } set { SetNewCMYKColor(value); } }

        void Awake()
        {
            Initialize();
        }

        /// <summary>
        /// Each control is wired only when its reference is assigned, so any part of the UI may be
        /// left empty in the Inspector.
        /// </summary>
        void Initialize()
        {
            if (endPickButton != null)
                endPickButton.onClick.AddListener(OnClickEndPick);
            if (cancelButton != null)
                cancelButton.onClick.AddListener(OnClickCancel);

            // The bar and area are wired only as a pair, because each handler reads the other
            // control's current value. The mode is copied to them before their Initialize calls.
            if (pickBar != null && pickArea != null)
            {
                pickBar.mode = mode;
                pickArea.mode = mode;
                pickBar.Initialize();
                pickArea.Initialize();
                pickBar.onValueChanged.AddListener(OnValueChangedPickBar);
                pickArea.onValueChanged.AddListener(OnValueChangedPickArea);
            }

            if (alphaSlider != null)
                alphaSlider.onValueChanged.AddListener(OnValueChangedAlphaSlider);
            if (eyedropper != null)
            {
                eyedropper.onValueChanged.AddListener(OnValueChangedEyedropper);
                // During sampling, live colors go through OnValueChangedEyedropper with both pick
                // controls frozen. The final sample goes straight to SetNewRGBColor so the bar and
                // area are updated once at the end.
                eyedropper.onEndSampling.AddListener(SetNewRGBColor);
            }
            if (colorSwatch != null)
            {
                // The swatch reads its color from the new-color image and hands picked colors back
                // through SetNewRGBColor.
                colorSwatch.targetGraphic = null;
                colorSwatch.sourceGraphic = newColorImage;
                colorSwatch.onPickColor.AddListener(SetNewRGBColor);
            }

            // Each field listens to both onValueChanged and onEndEdit, so the color follows every
            // keystroke and the committed text is applied again when editing ends.
            if (input_HSV_H != null)
            {
                input_HSV_H.onValueChanged.AddListener(OnInputHSV_H);
                input_HSV_H.onEndEdit.AddListener(OnInputHSV_H);
            }
            if (input_HSV_S != null)
            {
                input_HSV_S.onValueChanged.AddListener(OnInputHSV_S);
                input_HSV_S.onEndEdit.AddListener(OnInputHSV_S);
            }
            if (input_HSV_V != null)
            {
                input_HSV_V.onValueChanged.AddListener(OnInputHSV_V);
                input_HSV_V.onEndEdit.AddListener(OnInputHSV_V);
            }

            if (input_RGB_R != null)
            {
                input_RGB_R.onValueChanged.AddListener(OnInputRGB_R);
                input_RGB_R.onEndEdit.AddListener(OnInputRGB_R);
            }
            if (input_RGB_G != null)
            {
                input_RGB_G.onValueChanged.AddListener(OnInputRGB_G);
                input_RGB_G.onEndEdit.AddListener(OnInputRGB_G);
            }
            if (input_RGB_B != null)
            {
                input_RGB_B.onValueChanged.AddListener(OnInputRGB_B);
                input_RGB_B.onEndEdit.AddListener(OnInputRGB_B);
            }
            if (input_Lab_L != null)
            {
                input_Lab_L.onValueChanged.AddListener(OnInputLab_L);
                input_Lab_L.onEndEdit.AddListener(OnInputLab_L);
            }
            if (input_Lab_a != null)
            {
                input_Lab_a.onValueChanged.AddListener(OnInputLab_a);
                input_Lab_a.onEndEdit.AddListener(OnInputLab_a);
            }
            if (input_Lab_b != null)
            {
                input_Lab_b.onValueChanged.AddListener(OnInputLab_b);
                input_Lab_b.onEndEdit.AddListener(OnInputLab_b);
            }

            if (input_CMYK_C != null)
            {
                input_CMYK_C.onValueChanged.AddListener(OnInputCMYK_C);
                input_CMYK_C.onEndEdit.AddListener(OnInputCMYK_C);
            }
            if (input_CMYK_M != null)
            {
                input_CMYK_M.onValueChanged.AddListener(OnInputCMYK_M);
                input_CMYK_M.onEndEdit.AddListener(OnInputCMYK_M);
            }
            if (input_CMYK_Y != null)
            {
                input_CMYK_Y.onValueChanged.AddListener(OnInputCMYK_Y);
                input_CMYK_Y.onEndEdit.AddListener(OnInputCMYK_Y);
            }
            if (input_CMYK_K != null)
            {
                input_CMYK_K.onValueChanged.AddListener(OnInputCMYK_K);
                input_CMYK_K.onEndEdit.AddListener(OnInputCMYK_K);
            }
            if (input_Hex != null)
            {
                input_Hex.onValueChanged.AddListener(OnInputHex);
                input_Hex.onEndEdit.AddListener(OnInputHex);
            }
            if (input_Alpha != null)
            {
                input_Alpha.onValueChanged.AddListener(OnInputAlpha);
                input_Alpha.onEndEdit.AddListener(OnInputAlpha);
            }

            //Pickerのモードの切り替えを制御する。
            ToggleGroup _tg = GetComponent<ToggleGroup>();
            // A ToggleGroup is added when none exists so that the mode toggles behave as one
            // exclusive set.
            if (_tg == null)
            {
                _tg = gameObject.AddComponent<ToggleGroup>();
            }

            // Switching toggles in a group fires onValueChanged(false) for the old toggle and
            // (true) for the new one. The handlers ignore false, so SetMode runs once per switch.
            if (toggle_HSV_H != null)
            {
                toggle_HSV_H.onValueChanged.AddListener(OnToggleHSV_H);
                toggle_HSV_H.group = _tg;
            }
            if (toggle_HSV_S != null)
            {
                toggle_HSV_S.onValueChanged.AddListener(OnToggleHSV_S);
                toggle_HSV_S.group = _tg;
            }
            if (toggle_HSV_V != null)
            {
                toggle_HSV_V.onValueChanged.AddListener(OnToggleHSV_V);
                toggle_HSV_V.group = _tg;
            }
            if (toggle_RGB_R != null)
            {
                toggle_RGB_R.onValueChanged.AddListener(OnToggleRGB_R);
                toggle_RGB_R.group = _tg;
            }
            if (toggle_RGB_G != null)
            {
                toggle_RGB_G.onValueChanged.AddListener(OnToggleRGB_G);
                toggle_RGB_G.group = _tg;
            }
            if (toggle_RGB_B != null)
            {
                toggle_RGB_B.onValueChanged.AddListener(OnToggleRGB_B);
                toggle_RGB_B.group = _tg;
            }
            if (toggle_Lab_L != null) {
                toggle_Lab_L.onValueChanged.AddListener(OnToggleLab_L);
                toggle_Lab_L.group = _tg;
            }
            if (toggle_Lab_a != null) {
                toggle_Lab_a.onValueChanged.AddListener(OnToggleLab_a);
                toggle_Lab_a.group = _tg;
            }
            if (toggle_Lab_b != null) {
                toggle_Lab_b.onValueChanged.AddListener(OnToggleLab_b);
                toggle_Lab_b.group = _tg;
            }
        }

        /// <summary>
        /// カラーモードを切り替える。このスクリプトを使う人用。
        /// </summary>
        public void SetMode(ColorPickerMode mode)
        {
            // The color itself is unchanged. Only the bar and area mapping changes, and
            // SetGraphics re-places both controls for the new mode.
            this.mode = mode;
            pickArea.mode = mode;
            pickBar.mode = mode;

            SetGraphics();
        }

        void OnClickEndPick()
        {
            // Invoked on the Unity event with RgbaColor.
            onEndPick.Invoke(RgbaColor);
        }

        void OnClickCancel()
        {
            onCancel.Invoke();
        }

        void OnValueChangedPickBar(float value)
        {
            // While the bar drives the change, SetGraphics leaves the bar itself alone and still
            // re-places the area. The flag is cleared afterwards so later changes from other
            // sources update both.
            _isPickBarPicking = true;
            SetColorFromPicking(pickArea.PickedPoint, value);
            _isPickBarPicking = false;
        }

        void OnValueChangedPickArea(Vector2 value)
        {
            _isPickAreaPicking = true;
            SetColorFromPicking(value, pickBar.Value);
            _isPickAreaPicking = false;
        }

        void OnValueChangedEyedropper(Color color)
        {
            // Both flags are raised, so live eyedropper samples refresh the fields and swatch but
            // leave the bar and area where they are until sampling ends.
            _isPickBarPicking = true;
            _isPickAreaPicking = true;
            SetNewRGBColor(color);
            _isPickBarPicking = false;
            _isPickAreaPicking = false;
        }

        /// <summary>
        /// アルファ値のスライダーのバインド先
        /// </summary>
        /// <param name="value"></param>
        void OnValueChangedAlphaSlider(float value)
        {
            // Returns while the value is being set by this class, for example from RgbaColor or
            // OnInputAlpha, which avoids a slider-to-text-to-slider loop.
            if (_isTextInputting)
                return;
            alpha = value;
            _isTextInputting = true;
            if (input_Alpha != null)
                input_Alpha.text = (alpha * 100f).ToString("0");
            _isTextInputting = false;
            if (newColorImage != null)
                newColorImage.color = RgbaColor;
        }

        /// <summary>
        /// PickAreaとPickBarの値から色を求める。
        /// </summary>
        /// <param name="PAValue"></param>
        /// <param name="pickBarValue"></param>
        void SetColorFromPicking(Vector2 PAValue, float pickBarValue)
        {
            // Picked values are 0 to 1 and are scaled to each channel's range. Hue is 0 to 360,
            // Lab L is 0 to 100, and Lab a and b map 0 to 1 onto -128 to 127. For example, in
            // HSV_H a bar value of 0.25 gives hue 90. In Lab_L, area x of 0.5 gives a =
            // 0.5*255-128 = -0.5.
            switch (mode) 
            {
                case ColorPickerMode.HSV_H: 
                    // HSV modes build the HSV value first and derive newColor and Lab from it. RGB
                    // modes build newColor first, and Lab modes build Lab first.
                    float hsvHValue = pickBarValue * 360f;
                    float hsvHSValue = PAValue.x;
                    float hsvHVValue = PAValue.y;
                    _newHSVColor = new HsvColor(hsvHValue, hsvHSValue, hsvHVValue);
                    newColor = _newHSVColor.ToRgb08();
                    _newLabColor = new LabColor(newColor);
                    break;
                case ColorPickerMode.HSV_S: 
                    float hsvSHValue = PAValue.x * 360f;
                    float hsvSSValue = pickBarValue;
                    float hsvSVValue = PAValue.y;
                    _newHSVColor = new HsvColor(hsvSHValue, hsvSSValue, hsvSVValue);
                    newColor = _newHSVColor.ToRgb08();
                    _newLabColor = new LabColor(newColor);
                    break;
                case ColorPickerMode.HSV_V:
                    float hsvVHValue = PAValue.x * 360f;
                    float hsvVSValue = PAValue.y;
                    float hsvVVValue = pickBarValue;
                    _newHSVColor = new HsvColor(hsvVHValue, hsvVSValue, hsvVVValue);
                    newColor = _newHSVColor.ToRgb08();
                    _newLabColor = new LabColor(newColor);
                    break;
                case ColorPickerMode.RGB_R:
                    float rgbRRValue = pickBarValue;
                    float rgbRGValue = PAValue.y;
                    float rgbRBValue = PAValue.x;
                    // The three-argument Color constructor leaves alpha at 1. The picker's
                    // transparency stays in the separate alpha field.
                    newColor = new Color(rgbRRValue, rgbRGValue, rgbRBValue);
                    _newHSVColor = new HsvColor(newColor);
                    _newLabColor = new LabColor(newColor);
                    break;
                case ColorPickerMode.RGB_G:
                    float rgbGRValue = PAValue.y;
                    float rgbGGValue = pickBarValue;
                    float rgbGBValue = PAValue.x;
                    newColor = new Color(rgbGRValue, rgbGGValue, rgbGBValue);
                    _newHSVColor = new HsvColor(newColor);
                    _newLabColor = new LabColor(newColor);
                    break;
                case ColorPickerMode.RGB_B: 
                    float rgbBRValue = PAValue.x;
                    float rgbBGValue = PAValue.y;
                    float rgbBBValue = pickBarValue;
                    newColor = new Color(rgbBRValue, rgbBGValue, rgbBBValue);
                    _newHSVColor = new HsvColor(newColor);
                    _newLabColor = new LabColor(newColor);
                    break;
                case ColorPickerMode.Lab_L: 
                    float labLLValue = pickBarValue * 100f;
                    // Lab_L puts a on x and b on y. Lab_a and Lab_b put L on y. SetGraphics uses
                    // the same axes, so picking and re-placing stay consistent.
                    float labLaValue = PAValue.x * 255f - 128f;
                    float labLbValue = PAValue.y * 255f - 128f;
                    _newLabColor = new LabColor(labLLValue, labLaValue, labLbValue);
                    newColor = _newLabColor.ToSrgbFromLab();
                    _newHSVColor = new HsvColor(newColor);
                    break;
                case ColorPickerMode.Lab_a: 
                    float labaLValue = PAValue.y * 100f;
                    float labaaValue = pickBarValue * 255f - 128f;
                    float lababValue = PAValue.x * 255f - 128f;
                    _newLabColor = new LabColor(labaLValue, labaaValue, lababValue);
                    newColor = _newLabColor.ToSrgbFromLab();
                    _newHSVColor = new HsvColor(newColor);
                    break;
                case ColorPickerMode.Lab_b:
                    float labbLValue = PAValue.y * 100f;
                    float labbaValue = PAValue.x * 255f - 128f;
                    float labbbValue = pickBarValue * 255f - 128f;
                    _newLabColor = new LabColor(labbLValue, labbaValue, labbbValue);
                    newColor = _newLabColor.ToSrgbFromLab();
                    _newHSVColor = new HsvColor(newColor);
                    break;
            }

            // Hex and CMYK are derived for every mode after the switch, because no mode builds
            // them directly.
            _newHexColor = new HexColor(newColor);
            _newCMYKColor = new CmykColor(newColor);

            SetInputFields();
            SetGraphics();
        }

        /// <summary>
        /// 各入力フィールドと色の表示を現在の色に合わせる。
        /// </summary>
        void SetInputFields()
        {
            // The flag covers every text assignment, so the OnInput handlers don't parse the text
            // written here.
            _isTextInputting = true;
            if (input_HSV_H != null)
                input_HSV_H.text = _newHSVColor.Hue.ToString("0");
            // Fractions are shown as rounded percentages with "0", and RGB channels as 0 to 255.
            // For example, saturation 0.456 shows "46" and red 0.5 shows "128".
            if (input_HSV_S != null)
                input_HSV_S.text = (_newHSVColor.Saturation * 100f).ToString("0");
            if (input_HSV_V != null)
                input_HSV_V.text = (_newHSVColor.Value * 100f).ToString("0");
            if (input_RGB_R != null)
                input_RGB_R.text = (newColor.r * 255f).ToString("0");
            if (input_RGB_G != null)
                input_RGB_G.text = (newColor.g * 255f).ToString("0");
            if (input_RGB_B != null)
                input_RGB_B.text = (newColor.b * 255f).ToString("0");
            if (input_Lab_L != null)
                input_Lab_L.text = _newLabColor.Lightness.ToString("0");
            if (input_Lab_a != null)
                input_Lab_a.text = _newLabColor.ChromaA.ToString("0");
            if (input_Lab_b != null)
                input_Lab_b.text = _newLabColor.ChromaB.ToString("0");
            if (input_CMYK_C != null)
                input_CMYK_C.text = (_newCMYKColor.Cyan * 100f).ToString("0");
            if (input_CMYK_M != null)
                input_CMYK_M.text = (_newCMYKColor.Magenta * 100f).ToString("0");
            if (input_CMYK_Y != null)
                input_CMYK_Y.text = (_newCMYKColor.Yellow * 100f).ToString("0");
            if (input_CMYK_K != null)
                input_CMYK_K.text = (_newCMYKColor.Black * 100f).ToString("0");
            if (input_Hex != null)
                input_Hex.text = _newHexColor.HexCode;
            // Both swatches are repainted here, so any path that calls SetInputFields also updates
            // the preview images.
            if (newColorImage != null)
                newColorImage.color = RgbaColor;
            if (currentColorImage != null)
                currentColorImage.color = CurrentColor;
            _isTextInputting = false;
        }

        /// <summary>
        /// PickAreaとPickBarの表示を現在の色に合わせる。
        /// </summary>
        void SetGraphics()
        {
            // Both pick controls must exist; otherwise only the fields and swatches reflect the
            // color.
            if (pickArea == null || pickBar == null)
                return;

            // This reverses the scaling in SetColorFromPicking for the current mode. For example,
            // in Lab_L, a = -0.5 gives area x = (-0.5+128)/255 = 0.5.
            Vector2 areaValue = default(Vector2);
            float barValue = 0f;
            switch (mode)
            {
                case ColorPickerMode.HSV_H:
                    barValue = _newHSVColor.Hue / 360f;
                    areaValue.x = _newHSVColor.Saturation;
                    areaValue.y = _newHSVColor.Value;
                    break;
                case ColorPickerMode.HSV_S:
                    barValue = _newHSVColor.Saturation;
                    areaValue.x = _newHSVColor.Hue / 360f;
                    areaValue.y = _newHSVColor.Value;
                    break;
                case ColorPickerMode.HSV_V:
                    barValue = _newHSVColor.Value;
                    areaValue.x = _newHSVColor.Hue / 360f;
                    areaValue.y = _newHSVColor.Saturation;
                    break;
                case ColorPickerMode.RGB_R:
                    barValue = newColor.r;
                    areaValue.x = newColor.b;
                    areaValue.y = newColor.g;
                    break;
                case ColorPickerMode.RGB_G:
                    barValue = newColor.g;
                    areaValue.x = newColor.b;
                    areaValue.y = newColor.r;
                    break;
                case ColorPickerMode.RGB_B:
                    barValue = newColor.b;
                    areaValue.x = newColor.r;
                    areaValue.y = newColor.g;
                    break;
                case ColorPickerMode.Lab_L:
                    barValue = _newLabColor.Lightness / 100f;
                    areaValue.x = (_newLabColor.ChromaA + 128f) / 255f;
                    areaValue.y = (_newLabColor.ChromaB + 128f) / 255f;
                    break;
                case ColorPickerMode.Lab_a:
                    barValue = (_newLabColor.ChromaA + 128f) / 255f;
                    areaValue.x = (_newLabColor.ChromaB + 128f) / 255f;
                    areaValue.y = _newLabColor.Lightness / 100f;
                    break;
                case ColorPickerMode.Lab_b:
                    barValue = (_newLabColor.ChromaB + 128f) / 255f;
                    areaValue.x = (_newLabColor.ChromaA + 128f) / 255f;
                    areaValue.y = _newLabColor.Lightness / 100f;
                    break;
            }

            // The area always receives the Lab lightness whatever the mode, even when it is the
            // control being dragged.
            pickArea.lValue = _newLabColor.Lightness;
            // The control that produced the change is skipped so its own value is not overwritten.
            // Each control is also given the other's value so it can render against it.
            if (!_isPickAreaPicking)
            {
                pickArea.pickBarValue = barValue;
                pickArea.PickedPoint = areaValue;
            }
            if (!_isPickBarPicking)
            {
                pickBar.pickAreaValue = areaValue;
                pickBar.Value = barValue;
            }
        }

        /// <summary>
        /// RGBで色をセットする。
        /// </summary>
        /// <param name="color"></param>
        public void SetNewRGBColor(Color color)
        {
            // This is the single RGB entry point used by the eyedropper, the swatch, the RGB
            // fields and the RgbaColor and CurrentColor setters. Every form is re-derived from the
            // given color.
            newColor = color;
            _newHSVColor = new HsvColor(newColor);
            _newLabColor = new LabColor(newColor);
            _newHexColor = new HexColor(newColor);
            _newCMYKColor = new CmykColor(newColor);
            SetInputFields();
            SetGraphics();
        }

        void SetNewHSVColor(HsvColor value)
        {
            newColor = value.ToRgb08();
            // Stored after the conversion, so the HSV form keeps the given hue and saturation
            // instead of values recomputed from RGB.
            _newHSVColor = value;
            _newLabColor = new LabColor(newColor);
            _newHexColor = new HexColor(newColor);
            _newCMYKColor = new CmykColor(newColor);
            SetInputFields();
            SetGraphics();
        }

        void SetNewLabColor(LabColor value)
        {
            newColor = value.ToSrgbFromLab();
            _newHSVColor = new HsvColor(newColor);
            _newLabColor = value;
            _newHexColor = new HexColor(newColor);
            _newCMYKColor = new CmykColor(newColor);
            SetInputFields();
            SetGraphics();
        }

        void SetNewHexColor(HexColor value)
        {
            // Whatever ParseColor returns becomes newColor, and the given HexColor is kept as the
            // displayed code.
            newColor = value.ParseColor();
            _newHSVColor = new HsvColor(newColor);
            _newLabColor = new LabColor(newColor);
            _newHexColor = value;
            _newCMYKColor = new CmykColor(newColor);
            SetInputFields();
            SetGraphics();
        }

        void SetNewCMYKColor(CmykColor value)
        {
            newColor = value.ConvertToRgb20();
            _newHSVColor = new HsvColor(newColor);
            _newLabColor = new LabColor(newColor);
            _newHexColor = new HexColor(newColor);
            _newCMYKColor = value;
            SetInputFields();
            SetGraphics();
        }

        void OnInputHSV_H(string colorString)
        {
            //入力されないとき
            if (colorString == "" || colorString == "-" || _isTextInputting)
                return;
            // Empty text and a lone "-" are skipped so a number can be typed step by step. Hue is
            // clamped to 0 to 360, so "400" becomes 360. The adjusted HSV value is then reapplied
            // so all other forms follow.
            _newHSVColor.Hue = Mathf.Clamp(int.Parse(colorString), 0, 360);
            SetNewHSVColor(_newHSVColor);
        }

        void OnInputHSV_S(string colorString)
        {
            if (colorString == "" || colorString == "-" || _isTextInputting)
                return;
            // Percent text is divided by 100 and clamped to 0 to 1. For example, "150" becomes 1.
            _newHSVColor.Saturation = Mathf.Clamp01(int.Parse(colorString) / 100f);
            SetNewHSVColor(_newHSVColor);
        }

        void OnInputHSV_V(string colorString)
        {
            if (colorString == "" || colorString == "-" || _isTextInputting)
                return;
            _newHSVColor.Value = Mathf.Clamp01(int.Parse(colorString) / 100f);
            SetNewHSVColor(_newHSVColor);
        }

        void OnInputRGB_R(string colorString)
        {
            if (colorString == "" || colorString == "-" || _isTextInputting)
                return;
            // RGB text is read as 0 to 255. For example, "128" becomes 128/255 ≈ 0.502, and values
            // outside 0 to 255 clamp to 0 or 1.
            newColor.r = Mathf.Clamp01(int.Parse(colorString) / 255f);
            SetNewRGBColor(newColor);
        }

        void OnInputRGB_G(string colorString)
        {
            if (colorString == "" || colorString == "-" || _isTextInputting)
                return;
            newColor.g = Mathf.Clamp01(int.Parse(colorString) / 255f);
            SetNewRGBColor(newColor);
        }

        void OnInputRGB_B(string colorString)
        {
            if (colorString == "" || colorString == "-" || _isTextInputting)
                return;
            newColor.b = Mathf.Clamp01(int.Parse(colorString) / 255f);
            SetNewRGBColor(newColor);
        }

        void OnInputLab_L(string colorString)
        {
            if (colorString == "" || colorString == "-" || _isTextInputting)
                return;
            // Lab lightness is clamped to 0 to 100, the same range the bar covers in Lab_L mode.
            _newLabColor.Lightness = Mathf.Clamp(int.Parse(colorString), 0, 100);
            SetNewLabColor(_newLabColor);
        }

        void OnInputLab_a(string colorString)
        {
            if (colorString == "" || colorString == "-" || _isTextInputting)
                return;
            // a and b are clamped to -128 to 127. This matches the picking range, where 0 maps to
            // -128 and 1 maps to 127.
            _newLabColor.ChromaA = Mathf.Clamp(int.Parse(colorString), -128, 127);
            SetNewLabColor(_newLabColor);
        }

        void OnInputLab_b(string colorString)
        {
            if (colorString == "" || colorString == "-" || _isTextInputting)
                return;
            _newLabColor.ChromaB = Mathf.Clamp(int.Parse(colorString), -128, 127);
            SetNewLabColor(_newLabColor);
        }

        void OnInputCMYK_C(string colorString)
        {
            if (colorString == "" || colorString == "-" || _isTextInputting)
                return;
            // Each CMYK channel is a percentage clamped to 0 to 1. The edited CMYK value is kept
            // as given, and RGB is derived from it through ConvertToRgb20.
            _newCMYKColor.Cyan = Mathf.Clamp01(int.Parse(colorString) / 100f);
            SetNewCMYKColor(_newCMYKColor);
        }

        void OnInputCMYK_M(string colorString)
        {
            if (colorString == "" || colorString == "-" || _isTextInputting)
                return;
            _newCMYKColor.Magenta = Mathf.Clamp01(int.Parse(colorString) / 100f);
            SetNewCMYKColor(_newCMYKColor);
        }

        void OnInputCMYK_Y(string colorString)
        {
            if (colorString == "" || colorString == "-" || _isTextInputting)
                return;
            _newCMYKColor.Yellow = Mathf.Clamp01(int.Parse(colorString) / 100f);
            SetNewCMYKColor(_newCMYKColor);
        }

        void OnInputCMYK_K(string colorString)
        {
            if (colorString == "" || colorString == "-" || _isTextInputting)
                return;
            _newCMYKColor.Black = Mathf.Clamp01(int.Parse(colorString) / 100f);
            SetNewCMYKColor(_newCMYKColor);
        }

        void OnInputHex(string colorString)
        {
            // The hex handler has no empty or "-" check. Instead it skips text equal to the
            // current code, so rewriting the same code does not trigger a re-parse.
            if (colorString == _newHexColor.HexCode || _isTextInputting)
                return;
            _newHexColor = new HexColor(colorString);
            SetNewHexColor(_newHexColor);
        }

        /// <summary>
        /// アルファの入力フィールドのバインド先
        /// </summary>
        /// <param name="colorString"></param>
        void OnInputAlpha(string colorString)
        {
            if (colorString == "" || colorString == "-" || _isTextInputting)
                return;
            // The value is clamped before the field is rewritten, so "150" is shown back as "100".
            alpha = Mathf.Clamp01(int.Parse(colorString) / 100f);
            // The flag keeps the slider handler and this handler from reacting to the text and
            // slider values set here.
            _isTextInputting = true;
            if (input_Alpha != null)
                input_Alpha.text = (alpha * 100f).ToString("0");
            if (alphaSlider != null)
                alphaSlider.value = alpha;
            _isTextInputting = false;
            if (newColorImage != null)
                newColorImage.color = RgbaColor;
        }

        void OnToggleHSV_H(bool value)
        {
            // Ignores the false event sent to the toggle being turned off in the group.
            if (!value)
                return;
            SetMode(ColorPickerMode.HSV_H);
        }

        void OnToggleHSV_S(bool value)
        {
            if (!value)
                return;
            SetMode(ColorPickerMode.HSV_S);
        }

        void OnToggleHSV_V(bool value)
        {
            if (!value)
                return;
            SetMode(ColorPickerMode.HSV_V);
        }

        void OnToggleRGB_R(bool value)
        {
            if (!value)
                return;
            SetMode(ColorPickerMode.RGB_R);
        }

        void OnToggleRGB_G(bool value)
        {
            if (!value)
                return;
            SetMode(ColorPickerMode.RGB_G);
        }

        void OnToggleRGB_B(bool value)
        {
            if (!value)
                return;
            SetMode(ColorPickerMode.RGB_B);
        }

        void OnToggleLab_L(bool value)
        {
            if (!value)
                return;
            SetMode(ColorPickerMode.Lab_L);
        }

        void OnToggleLab_a(bool value)
        {
            if (!value)
                return;
            SetMode(ColorPickerMode.Lab_a);
        }

        void OnToggleLab_b(bool value)
        {
            if (!value)
                return;
            SetMode(ColorPickerMode.Lab_b);
        }
    }
}
