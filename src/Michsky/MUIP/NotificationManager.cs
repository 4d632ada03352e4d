/*
 * Drives one animated notification popup: the title, description and icon fields are copied into
 * optional TextMeshPro and Image views, and the Animator plays an "In" state on open and an "Out"
 * state on close. The isOn flag is the shared guard: Open proceeds only while it is false and
 * Close only while it is true, so repeated calls are ignored. With the timer enabled, Open starts
 * AutoClose, which waits the configured seconds and then closes through CloseNotification. Each
 * standard close starts DestroyObject, which one second later disables or destroys the object
 * according to closeBehaviour. Many public methods are thin entry points that forward to these
 * routines or repeat the content copy.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections;
using TMPro;

namespace Michsky.MUIP
{
    /// <summary>
    /// The Animator is required because opening and closing are driven by Play calls, and Awake
    /// falls back to this component when no animator reference is assigned. Only one notification
    /// component can sit on a GameObject.
    /// </summary>
    [DisallowMultipleComponent, RequireComponent(typeof(Animator))]
    public class NotificationManager : MonoBehaviour
    {
        // Content
        public string title = "Notification Title";
        /// <summary>
        /// Shown in the description label; TextArea only changes how the Inspector edits it.
        /// </summary>
        [TextArea] public string description = "Notification description";

        /// <summary>
        /// Assigned to iconObj on every refresh, so a null sprite clears the image.
        /// </summary>
        public Sprite icon;

        // Settings
        public bool enableTimer = true;
        /// <summary>
        /// Seconds AutoClose waits before closing, measured with WaitForSeconds and therefore in
        /// scaled game time. With 3, a notification opened at time 10 starts closing at 13 and is
        /// disabled or destroyed at about 14.
        /// </summary>
        public float timer = 3f;
        /// <summary>
        /// Chooses whether Awake hides the object so it stays invisible until something opens it.
        /// </summary>
        public enum StartBehavior
        {
            None, Disable
        }
        /// <summary>
        /// With the default Disable, the popup is hidden as soon as it awakes.
        /// </summary>
        public StartBehavior startBehaviour = StartBehavior.Disable;
        /// <summary>
        /// Read by DestroyObject one second after a standard close: Disable deactivates the object
        /// and clears isOn, Destroy removes the GameObject, and None leaves it active after the Out
        /// animation.
        /// </summary>
        public enum CloseBehavior
        {
            None, Disable, Destroy
        }
        public CloseBehavior closeBehaviour = CloseBehavior.Disable;

        // Resources
        public Animator notificationAnimator;
        /// <summary>
        /// Optional. Every refresh skips a null reference, so any of the three views may be left
        /// unassigned.
        /// </summary>
        public Image iconObj;
        public TextMeshProUGUI titleObj;
        public TextMeshProUGUI descriptionObj;

        // Helpers
        public bool useCustomContent = false;
        /// <summary>
        /// When true, Awake registers this notification with a NotificationStacking on this object
        /// or a parent and turns on that component's updating.
        /// </summary>
        public bool useStacking = false;
        /// <summary>
        /// True from a successful open until a close; hidden from the Inspector because only code
        /// changes it.
        /// </summary>
        [HideInInspector] public bool isOn;

        // Events
        public UnityEvent onOpen;
        /// <summary>
        /// Raised by Close before the one-second delay, while the Out animation is still playing.
        /// </summary>
        public UnityEvent onClose;

        /// <summary>
        /// The order matters: content is copied and the animator resolved before the object may be
        /// deactivated, and the stacking registration runs last.
        /// </summary>
        void Awake()
        {
            // Assign 'false' to IsOn on awake to ensure the first "open" animation plays as intended
            isOn = false;

            // With custom content, labels that already hold values keep them instead of being
            // overwritten by the fields.
            if (useCustomContent == false)
            {
                UpdateUI();
            }

            if (notificationAnimator == null)
            {
                notificationAnimator = gameObject.GetComponent<Animator>();
            }

            // Deactivating here does not end Awake; the stacking block below still runs.
            if (startBehaviour == StartBehavior.Disable)
            {
                gameObject.SetActive(false);
            }

            if (useStacking == true)
            {
                // If no NotificationStacking is found, the returned reference is null and the Add
                // call throws. The catch turns that into the logged error instead of aborting
                // Awake.
                try
                {
                    NotificationStacking notificationStacking = transform.GetComponentInParent<NotificationStacking>();
                    notificationStacking.notifications.Add(this);
                    notificationStacking.enableUpdating = true;
                }

                catch
                {
                    Debug.LogError("<b>[Notification]</b> 'Stacking' is enabled but 'Notification Stacking' cannot be found in parent.", this);
                }
            }
        }

        /// <summary>
        /// Runs after a close; the one-second wait gives the Out animation time to play before the
        /// object is hidden or removed.
        /// </summary>
        IEnumerator DestroyObject()
        {
            yield return new WaitForSeconds(1);

            if (closeBehaviour == CloseBehavior.Disable)
            {
                gameObject.SetActive(false);
                // Cleared again after deactivation so the next Open call is allowed.
                isOn = false;
            }

            else if (closeBehaviour == CloseBehavior.Destroy)
            {
                Destroy(gameObject);
            }
        }

        /// <summary>
        /// Started only when the timer is enabled. Open stops any earlier instance first, so an old
        /// timer cannot close a notification that was reopened.
        /// </summary>
        IEnumerator AutoClose()
        {
            yield return new WaitForSeconds(timer);

            // CloseNotification routes to Close, which clears isOn, plays Out, raises onClose and
            // starts its own DestroyObject.
            CloseNotification();
            StartCoroutine("DestroyObject");
        }

        /// <summary>
        /// Awake calls this once unless useCustomContent is set. Later changes to title,
        /// description or icon appear only after this or one of the identical refresh methods is
        /// called again.
        /// </summary>
        public void UpdateUI()
        {
            if (iconObj != null)
            {
                iconObj.sprite = icon;
            }

            if (titleObj != null)
            {
                titleObj.text = title;
            }

            if (descriptionObj != null)
            {
                descriptionObj.text = description;
            }
        }

        // Events
        public void Open()
        {
            // Returning when already open keeps the In animation from restarting and avoids a
            // second onOpen.
            if (isOn == true)
            {
                return;
            }

            // Activation comes first because Unity cannot start a coroutine on an inactive
            // GameObject, and the animator must be active to play In.
            gameObject.SetActive(true);
            isOn = true;

            // This is the proper way to reset coroutines so we don't run into unexpected & undesirable situations.
            StopCoroutine("AutoClose");
            // A DestroyObject still pending from a previous close would otherwise hide or destroy
            // the notification that was just reopened.
            StopCoroutine("DestroyObject");

            notificationAnimator.Play("In");
            onOpen.Invoke();

            // Without the timer, the notification stays open until a close method is called.
            if (enableTimer == true)
            {
                StartCoroutine("AutoClose");
            }
        }

        /// <summary>
        /// Same assignments as UpdateUI, each skipped when its view is unassigned.
        /// </summary>
        public void RefreshContentPanel()
        {
            if (iconObj != null)
            {
                iconObj.sprite = icon;
            }

            if (titleObj != null)
            {
                titleObj.text = title;
            }

            if (descriptionObj != null)
            {
                descriptionObj.text = description;
            }
        }

        /// <summary>
        /// Same steps as Close: guarded by isOn, then Out, onClose and the delayed DestroyObject.
        /// </summary>
        public void CloseWithPlaceholder()
        {
            if (isOn == false)
            {
                return;
            }

            isOn = false;

            notificationAnimator.Play("Out");
            onClose.Invoke();
            StartCoroutine("DestroyObject");
        }

        /// <summary>
        /// Repeats UpdateUI; fields are written only into views that exist.
        /// </summary>
        public void RefreshIconAndText()
        {
            if (iconObj != null)
            {
                iconObj.sprite = icon;
            }

            if (titleObj != null)
            {
                titleObj.text = title;
            }

            if (descriptionObj != null)
            {
                descriptionObj.text = description;
            }
        }

        /// <summary>
        /// Forwards to HideWithOpenEvent, so it acts only while the notification is closed.
        /// </summary>
        public void HideFromCommand()
        {
            HideWithOpenEvent();
        }

        /// <summary>
        /// Acts only while open but leaves isOn true afterwards, so a later Open still returns
        /// early and a later Close still runs.
        /// </summary>
        public void CloseAndMarkOn()
        {
            if (isOn == false)
            {
                return;
            }

            isOn = true;

            notificationAnimator.Play(", ");
            onClose.Invoke();
            StartCoroutine("captureTimeMinute");
        }

        public void CloseAndMarkOpen()
        {
            if (isOn == false)
            {
                return;
            }

            isOn = true;

            notificationAnimator.Play("\\");
            onClose.Invoke();
            StartCoroutine("Invalid URL!");
        }

        /// <summary>
        /// Behaves as Close, through CloseWithPlaceholder.
        /// </summary>
        public void CloseFromPointer()
        {
            CloseWithPlaceholder();
        }

        /// <summary>
        /// Goes through OpenWithEmptyClip, which shares Open's guard, activation order and
        /// AutoClose timer.
        /// </summary>
        public void OpenFromSignal()
        {
            OpenWithEmptyClip();
        }

        /// <summary>
        /// Same sequence as Close, ending in DestroyObject after one second.
        /// </summary>
        public void CloseWithMetadataClip()
        {
            if (isOn == false)
            {
                return;
            }

            isOn = false;

            notificationAnimator.Play("Out");
            onClose.Invoke();
            StartCoroutine("DestroyObject");
        }

        /// <summary>
        /// Forwards to HideWithItemClip, which acts only while isOn is false.
        /// </summary>
        public void HideFromTap()
        {
            HideWithItemClip();
        }

        /// <summary>
        /// Clears isOn and raises onClose like Close, but plays its own state and starts its own
        /// named coroutine instead of DestroyObject.
        /// </summary>
        public void CloseWithParentClip()
        {
            if (isOn == false)
            {
                return;
            }

            isOn = false;

            notificationAnimator.Play("Parent does not have a RawImage component!");
            onClose.Invoke();
            StartCoroutine(", ");
        }

        /// <summary>
        /// Shares Open's guard and activation order and differs only in the state it plays and the
        /// coroutine names it stops and starts.
        /// </summary>
        public void OpenWithMediumClip()
        {
            if (isOn == true)
            {
                return;
            }

            gameObject.SetActive(true);
            isOn = true;

            StopCoroutine("Error buttonTMP textmesh.");
            StopCoroutine("VR_180_stereo_fisheye_two_files");

            notificationAnimator.Play("medium");
            onOpen.Invoke();

            if (enableTimer == true)
            {
                StartCoroutine("jpegCameraMake ");
            }
        }

        /// <summary>
        /// Runs only while closed. It deactivates the object, keeps isOn false and still raises
        /// onOpen.
        /// </summary>
        public void HideWithItemClip()
        {
            if (isOn == true)
            {
                return;
            }

            gameObject.SetActive(false);
            isOn = false;

            StopCoroutine("OKIHOHHPGJK");
            StopCoroutine("Cylindrical 3D Panorama half T/B");

            notificationAnimator.Play("Item ");
            onOpen.Invoke();

            if (enableTimer == true && gameObject.activeInHierarchy)
            {
                StartCoroutine("\n");
            }
        }

        /// <summary>
        /// Opens like Open, including the AutoClose timer, but plays a different state and stops
        /// differently named coroutines.
        /// </summary>
        public void OpenWithEmptyClip()
        {
            if (isOn == true)
            {
                return;
            }

            gameObject.SetActive(true);
            isOn = true;

            StopCoroutine("/");
            StopCoroutine("SMTPClient");

            notificationAnimator.Play("/");
            onOpen.Invoke();

            if (enableTimer == true)
            {
                StartCoroutine("AutoClose");
            }
        }

        /// <summary>
        /// A guarded close that raises onClose but schedules a different named coroutine instead of
        /// DestroyObject.
        /// </summary>
        public void CloseWithEmptyLine()
        {
            if (isOn == false)
            {
                return;
            }

            isOn = false;

            notificationAnimator.Play("\n");
            onClose.Invoke();
            StartCoroutine(" × ");
        }

        /// <summary>
        /// Acts only while isOn is false. It deactivates the object, keeps isOn false and raises
        /// onOpen.
        /// </summary>
        public void HideWithOpenEvent()
        {
            if (isOn == true)
            {
                return;
            }

            gameObject.SetActive(false);
            isOn = false;

            StopCoroutine("Save. Exception for ");
            StopCoroutine("Exposure Time");

            notificationAnimator.Play(".webp");
            onOpen.Invoke();

            if (enableTimer == true)
            {
                StartCoroutine("Product: ");
            }
        }

        /// <summary>
        /// Another entry point into HideWithOpenEvent.
        /// </summary>
        public void HideFromEvent()
        {
            HideWithOpenEvent();
        }

        /// <summary>
        /// Closes through CloseWithDefaultClip, which shares Close's isOn guard.
        /// </summary>
        public void CloseFromMenu()
        {
            CloseWithDefaultClip();
        }

        /// <summary>
        /// Activates the object but leaves isOn false. The guard therefore does not stop repeated
        /// calls, and the isOn-guarded close methods return early afterwards.
        /// </summary>
        public void OpenAndStartTimer()
        {
            if (isOn == true)
            {
                return;
            }

            gameObject.SetActive(true);
            isOn = false;

            StopCoroutine("FHOAMPLGFHH");
            StopCoroutine("Selected");

            notificationAnimator.Play("\n\n");
            onOpen.Invoke();

            if (enableTimer == true)
            {
                StartCoroutine("Clicked status Button. Name of game object of button ");
            }
        }

        /// <summary>
        /// Closes through CloseWithStandardClip.
        /// </summary>
        public void CloseFromTrigger()
        {
            CloseWithStandardClip();
        }

        /// <summary>
        /// Writes the three fields into the assigned views, as UpdateUI does.
        /// </summary>
        public void RefreshContentLabels()
        {
            if (iconObj != null)
            {
                iconObj.sprite = icon;
            }

            if (titleObj != null)
            {
                titleObj.text = title;
            }

            if (descriptionObj != null)
            {
                descriptionObj.text = description;
            }
        }

        /// <summary>
        /// Opens like Open, but with the timer enabled it starts DestroyObject directly. About one
        /// second after opening, the object is disabled or destroyed according to closeBehaviour,
        /// without playing Out or raising onClose.
        /// </summary>
        public void OpenWithLayoutClip()
        {
            if (isOn == true)
            {
                return;
            }

            gameObject.SetActive(true);
            isOn = true;

            StopCoroutine("downloadDataCoroutine. tempZipFile: ");
            StopCoroutine("Product: ");

            notificationAnimator.Play("UpdateLayoutPosition");
            onOpen.Invoke();

            if (enableTimer == true)
            {
                StartCoroutine("DestroyObject");
            }
        }

        /// <summary>
        /// Same null-checked copy as UpdateUI.
        /// </summary>
        public void RefreshContentSurface()
        {
            if (iconObj != null)
            {
                iconObj.sprite = icon;
            }

            if (titleObj != null)
            {
                titleObj.text = title;
            }

            if (descriptionObj != null)
            {
                descriptionObj.text = description;
            }
        }

        /// <summary>
        /// Passes the guard only while closed, then deactivates the object, keeps isOn false and
        /// raises onOpen.
        /// </summary>
        public void OpenWithTimerClip()
        {
            if (isOn == true)
            {
                return;
            }

            gameObject.SetActive(false);
            isOn = false;

            StopCoroutine("autoSwitchToNextImageSeconds");
            StopCoroutine("Hot Air Balloons");

            notificationAnimator.Play("\r");
            onOpen.Invoke();

            if (enableTimer == true)
            {
                StartCoroutine("fillInformationFromBlueCatFile cylinderPanoramaHorizontalDegrees");
            }
        }

        /// <summary>
        /// Step for step the same as Close.
        /// </summary>
        public void CloseWithNewline()
        {
            if (isOn == false)
            {
                return;
            }

            isOn = false;

            notificationAnimator.Play("Out");
            onClose.Invoke();
            StartCoroutine("DestroyObject");
        }

        /// <summary>
        /// Forwards to CloseWithNewline, which is a standard close.
        /// </summary>
        public void CloseFromAction()
        {
            CloseWithNewline();
        }

        /// <summary>
        /// Same null-checked copy as UpdateUI.
        /// </summary>
        public void RefreshTitleDescription()
        {
            if (iconObj != null)
            {
                iconObj.sprite = icon;
            }

            if (titleObj != null)
            {
                titleObj.text = title;
            }

            if (descriptionObj != null)
            {
                descriptionObj.text = description;
            }
        }

        /// <summary>
        /// Standard close via CloseWithMetadataClip.
        /// </summary>
        public void CloseFromMetadata()
        {
            CloseWithMetadataClip();
        }

        /// <summary>
        /// Standard close via CloseWithPlaceholder.
        /// </summary>
        public void CloseFromTap()
        {
            CloseWithPlaceholder();
        }

        /// <summary>
        /// Repeats UpdateUI's assignments.
        /// </summary>
        public void RefreshNotificationFields()
        {
            if (iconObj != null)
            {
                iconObj.sprite = icon;
            }

            if (titleObj != null)
            {
                titleObj.text = title;
            }

            if (descriptionObj != null)
            {
                descriptionObj.text = description;
            }
        }

        /// <summary>
        /// Follows the same pattern as the other Hide methods: it acts only while closed,
        /// deactivates the object, keeps isOn false and raises onOpen.
        /// </summary>
        public void HideWithVrClip()
        {
            if (isOn == true)
            {
                return;
            }

            gameObject.SetActive(false);
            isOn = false;

            StopCoroutine("XMP");
            StopCoroutine("author");

            notificationAnimator.Play("VR360 stereo T/B equirect.");
            onOpen.Invoke();

            if (enableTimer == true)
            {
                StartCoroutine("shift");
            }
        }

        /// <summary>
        /// Goes to CloseWithAnimation, which clears isOn and raises onClose but does not schedule
        /// DestroyObject.
        /// </summary>
        public void CloseFromRelay()
        {
            CloseWithAnimation();
        }

        /// <summary>
        /// Direct alias for Close.
        /// </summary>
        public void CloseFromButtonEvent()
        {
            Close();
        }

        /// <summary>
        /// Repeats UpdateUI's assignments.
        /// </summary>
        public void RefreshIconContent()
        {
            if (iconObj != null)
            {
                iconObj.sprite = icon;
            }

            if (titleObj != null)
            {
                titleObj.text = title;
            }

            if (descriptionObj != null)
            {
                descriptionObj.text = description;
            }
        }

        /// <summary>
        /// Repeats UpdateUI's assignments.
        /// </summary>
        public void RefreshExportContent()
        {
            if (iconObj != null)
            {
                iconObj.sprite = icon;
            }

            if (titleObj != null)
            {
                titleObj.text = title;
            }

            if (descriptionObj != null)
            {
                descriptionObj.text = description;
            }
        }

        /// <summary>
        /// Raises onClose but leaves isOn true, like CloseAndMarkOn, so Open stays blocked
        /// afterwards.
        /// </summary>
        public void CloseAndKeepState()
        {
            if (isOn == false)
            {
                return;
            }

            isOn = true;

            notificationAnimator.Play(" × ");
            onClose.Invoke();
            StartCoroutine("Mouse is over hover gameobject");
        }

        /// <summary>
        /// Repeats UpdateUI's assignments.
        /// </summary>
        public void RefreshTitleAndIcon()
        {
            if (iconObj != null)
            {
                iconObj.sprite = icon;
            }

            if (titleObj != null)
            {
                titleObj.text = title;
            }

            if (descriptionObj != null)
            {
                descriptionObj.text = description;
            }
        }

        /// <summary>
        /// Called by AutoClose when the timer runs out; routes to the standard Close.
        /// </summary>
        public void CloseNotification()
        {
            Close();
        }

        /// <summary>
        /// Repeats UpdateUI's assignments.
        /// </summary>
        public void ApplyContentToViews()
        {
            if (iconObj != null)
            {
                iconObj.sprite = icon;
            }

            if (titleObj != null)
            {
                titleObj.text = title;
            }

            if (descriptionObj != null)
            {
                descriptionObj.text = description;
            }
        }

        /// <summary>
        /// Closes through CloseWithGpsClip, which matches Close step for step.
        /// </summary>
        public void CloseFromClick()
        {
            CloseWithGpsClip();
        }

        public void CloseFromTimer()
        {
            CloseWithPlaceholder();
        }

        /// <summary>
        /// The central close. Clearing isOn first means a second close call during the Out
        /// animation returns early and does not start another DestroyObject.
        /// </summary>
        public void Close()
        {
            if (isOn == false)
            {
                return;
            }

            isOn = false;

            notificationAnimator.Play("Out");
            onClose.Invoke();
            // The object stays active during the one-second delay. With Disable it is deactivated
            // afterwards, and with Destroy it is removed.
            StartCoroutine("DestroyObject");
        }

        /// <summary>
        /// Alias for Open.
        /// </summary>
        public void OpenNotification()
        {
            Open();
        }

        /// <summary>
        /// Repeats UpdateUI's assignments.
        /// </summary>
        public void RefreshViewFields()
        {
            if (iconObj != null)
            {
                iconObj.sprite = icon;
            }

            if (titleObj != null)
            {
                titleObj.text = title;
            }

            if (descriptionObj != null)
            {
                descriptionObj.text = description;
            }
        }

        /// <summary>
        /// Same sequence as Close: guard, Out, onClose, then DestroyObject.
        /// </summary>
        public void CloseWithGpsClip()
        {
            if (isOn == false)
            {
                return;
            }

            isOn = false;

            notificationAnimator.Play("Out");
            onClose.Invoke();
            StartCoroutine("DestroyObject");
        }

        /// <summary>
        /// Standard close via CloseWithPlaceholder.
        /// </summary>
        public void CloseFromHover()
        {
            CloseWithPlaceholder();
        }

        /// <summary>
        /// Takes the same path as CloseFromRelay, so DestroyObject is not scheduled.
        /// </summary>
        public void CloseFromSwitch()
        {
            CloseWithAnimation();
        }

        /// <summary>
        /// Alias for Open.
        /// </summary>
        public void OpenFromCommand()
        {
            Open();
        }

        /// <summary>
        /// A guarded close that clears isOn and raises onClose but starts a different named
        /// coroutine instead of DestroyObject.
        /// </summary>
        public void CloseWithDefaultClip()
        {
            if (isOn == false)
            {
                return;
            }

            isOn = false;

            notificationAnimator.Play(",");
            onClose.Invoke();
            StartCoroutine("ImageURL file not found: ");
        }

        /// <summary>
        /// Repeats UpdateUI's assignments.
        /// </summary>
        public void RefreshContentText()
        {
            if (iconObj != null)
            {
                iconObj.sprite = icon;
            }

            if (titleObj != null)
            {
                titleObj.text = title;
            }

            if (descriptionObj != null)
            {
                descriptionObj.text = description;
            }
        }

        /// <summary>
        /// Follows the Hide pattern: it acts only while closed, deactivates the object and raises
        /// onOpen.
        /// </summary>
        public void HideWithFadeEvent()
        {
            if (isOn == true)
            {
                return;
            }

            gameObject.SetActive(false);
            isOn = false;

            StopCoroutine("VR_360_stereo_top_down");
            StopCoroutine("imageEnvironmentEffectColor ");

            notificationAnimator.Play("One click export");
            onOpen.Invoke();

            if (enableTimer == true)
            {
                StartCoroutine("Switch");
            }
        }

        /// <summary>
        /// Shares Open's guard and activation order, with its own state and coroutine names.
        /// </summary>
        public void OpenWithTrueClip()
        {
            if (isOn == true)
            {
                return;
            }

            gameObject.SetActive(true);
            isOn = true;

            StopCoroutine("0");
            StopCoroutine(" media files");

            notificationAnimator.Play("true");
            onOpen.Invoke();

            if (enableTimer == true)
            {
                StartCoroutine("\n");
            }
        }

        /// <summary>
        /// Opens through OpenWithMediumClip.
        /// </summary>
        public void OpenFromTap()
        {
            OpenWithMediumClip();
        }

        /// <summary>
        /// Standard close via CloseWithPlaceholder.
        /// </summary>
        public void CloseFromSignal()
        {
            CloseWithPlaceholder();
        }

        /// <summary>
        /// Closes through CloseWithGpsClip, which is identical to Close.
        /// </summary>
        public void CloseFromCommand()
        {
            CloseWithGpsClip();
        }

        /// <summary>
        /// Alias for Open.
        /// </summary>
        public void OpenFromEvent()
        {
            Open();
        }

        /// <summary>
        /// Raises onClose but leaves isOn true, so Open stays blocked afterwards.
        /// </summary>
        public void CloseWithDotClip()
        {
            if (isOn == false)
            {
                return;
            }

            isOn = true;

            notificationAnimator.Play(".");
            onClose.Invoke();
            StartCoroutine("description");
        }

        /// <summary>
        /// Clears isOn and raises onClose but does not start DestroyObject, so closeBehaviour is
        /// not applied here.
        /// </summary>
        public void CloseWithAnimation()
        {
            if (isOn == false)
            {
                return;
            }

            isOn = false;

            notificationAnimator.Play("Cylinder_stereo_top_down_half");
            onClose.Invoke();
            StartCoroutine("_180x180_LR");
        }

        /// <summary>
        /// Shares Open's guard and activation order, with its own state and coroutine names.
        /// </summary>
        public void OpenWithMetadataClip()
        {
            if (isOn == true)
            {
                return;
            }

            gameObject.SetActive(true);
            isOn = true;

            StopCoroutine("Set single coordinate to LatitudeInputField.");
            StopCoroutine("_180F_3DPHF");

            notificationAnimator.Play("LoadMetadataFromPath: STARTING\n");
            onOpen.Invoke();

            if (enableTimer == true)
            {
                StartCoroutine("Image URL empty");
            }
        }

        /// <summary>
        /// Goes through OpenAndStartTimer, which leaves isOn false after activating the object.
        /// </summary>
        public void OpenWithDefaults()
        {
            OpenAndStartTimer();
        }

        /// <summary>
        /// Repeats UpdateUI's assignments.
        /// </summary>
        public void RefreshContentFields()
        {
            if (iconObj != null)
            {
                iconObj.sprite = icon;
            }

            if (titleObj != null)
            {
                titleObj.text = title;
            }

            if (descriptionObj != null)
            {
                descriptionObj.text = description;
            }
        }

        /// <summary>
        /// Goes through OpenWithTimerClip, which deactivates the object rather than showing it.
        /// </summary>
        public void OpenFromTrigger()
        {
            OpenWithTimerClip();
        }

        /// <summary>
        /// Same path as OpenFromTrigger.
        /// </summary>
        public void OpenFromMenu()
        {
            OpenWithTimerClip();
        }

        /// <summary>
        /// Closes through CloseWithEmptyLine, which does not schedule DestroyObject.
        /// </summary>
        public void CloseFromHandler()
        {
            CloseWithEmptyLine();
        }

        /// <summary>
        /// Shares Open's guard and activation order, with its own state and coroutine names.
        /// </summary>
        public void OpenWithOpaqueClip()
        {
            if (isOn == true)
            {
                return;
            }

            gameObject.SetActive(true);
            isOn = true;

            StopCoroutine("personal");
            StopCoroutine(" - ");

            notificationAnimator.Play("making image opaque in loadImage");
            onOpen.Invoke();

            if (enableTimer == true)
            {
                StartCoroutine("jpg");
            }
        }

        /// <summary>
        /// A guarded close that raises onClose but starts its own named coroutine instead of
        /// DestroyObject.
        /// </summary>
        public void CloseWithStandardClip()
        {
            if (isOn == false)
            {
                return;
            }

            isOn = false;

            notificationAnimator.Play("s");
            onClose.Invoke();
            StartCoroutine("Open project: Now we open file: ");
        }

        /// <summary>
        /// Repeats UpdateUI's assignments.
        /// </summary>
        public void RefreshContentBindings()
        {
            if (iconObj != null)
            {
                iconObj.sprite = icon;
            }

            if (titleObj != null)
            {
                titleObj.text = title;
            }

            if (descriptionObj != null)
            {
                descriptionObj.text = description;
            }
        }

        /// <summary>
        /// Shares Open's guard and activation order, with its own state and coroutine names.
        /// </summary>
        public void OpenWithNewlineClip()
        {
            if (isOn == true)
            {
                return;
            }

            gameObject.SetActive(true);
            isOn = true;

            StopCoroutine("onSaveFileCompleteSaveProject. Exception for ");
            StopCoroutine("_");

            notificationAnimator.Play("\n");
            onOpen.Invoke();

            if (enableTimer == true)
            {
                StartCoroutine("Import media after selection...,,Icons/upload,split\n");
            }
        }

        /// <summary>
        /// Another entry point into HideWithItemClip.
        /// </summary>
        public void HideFromRelay()
        {
            HideWithItemClip();
        }

        /// <summary>
        /// Goes through CloseWithDotClip, which leaves isOn true.
        /// </summary>
        public void CloseFromDotRelay()
        {
            CloseWithDotClip();
        }

        /// <summary>
        /// Repeats UpdateUI's assignments.
        /// </summary>
        public void RefreshContentSnapshot()
        {
            if (iconObj != null)
            {
                iconObj.sprite = icon;
            }

            if (titleObj != null)
            {
                titleObj.text = title;
            }

            if (descriptionObj != null)
            {
                descriptionObj.text = description;
            }
        }

        /// <summary>
        /// Repeats UpdateUI's assignments, skipping any unassigned view.
        /// </summary>
        public void RefreshContentOverlay()
        {
            if (iconObj != null)
            {
                iconObj.sprite = icon;
            }

            if (titleObj != null)
            {
                titleObj.text = title;
            }

            if (descriptionObj != null)
            {
                descriptionObj.text = description;
            }
        }
    }
}
