/*
 * Keeps user settings in PlayerPrefs. On start it copies the stored email, name, author and adb
 * path into the UI input fields. Each frame it saves the trimmed name and email whenever they
 * differ from cached copies. The toggle setters each store a bool under its own key.
 */
using TMPro;
using UnityEngine;

public class GlobalConfig : MonoBehaviour
{

    public TMP_InputField nameInputField;
    public TMP_InputField sendGalleryNameInputField;
    public TMP_InputField emailInputField;
    public TMP_InputField sendGalleryEmailInputField;
    public TMP_InputField sendGalleryAuthorInputField;
    public TMP_InputField adbInputPath;
    /// <summary>
    /// Trimmed copies of the email and name fields, which Update compares against every frame to
    /// detect edits.
    /// </summary>
    string email = string.Empty;
    string name = string.Empty;

    // Start is called before the first frame update
    void Start()
    {
        // Restore the values the player has stored.
        if (!PlayerPrefs.GetString("email", "empty").Equals("empty"))
        {
            // The default "empty" lets keys that were never set be skipped, so they don't
            // overwrite the field; a value stored as that literal text is skipped too.
            emailInputField.text = PlayerPrefs.GetString("email");
            sendGalleryEmailInputField.text = PlayerPrefs.GetString("email");
        }
        if (!PlayerPrefs.GetString("name", "empty").Equals("empty"))
        {
            nameInputField.text = PlayerPrefs.GetString("name");
            sendGalleryNameInputField.text = PlayerPrefs.GetString("name");
            sendGalleryAuthorInputField.text = PlayerPrefs.GetString("name");
        }
        // The author check runs after the name check, so a stored author overrides the name copied
        // into the author field.
        if (!PlayerPrefs.GetString("author", "empty").Equals("empty"))
        {
            sendGalleryAuthorInputField.text = PlayerPrefs.GetString("author");
        }
        if (!PlayerPrefs.GetString("adbPath", "empty").Equals("empty"))
        {
            adbInputPath.text = PlayerPrefs.GetString("adbPath");
        }

        // Caching after the restore means the first Update sees no difference and writes nothing
        // back.
        CacheFieldValues();
    }

    // Update is called once per frame
    void Update()
    {
        // Has the player set a new name?
        if (!nameInputField.text.Trim().Equals(name))
        {
            // Any edit is saved, including clearing the field, which stores an empty string rather
            // than the "empty" marker.
            name = nameInputField.text.Trim();
            PlayerPrefs.SetString("name", name);
        }

        // Has the player set a new email?
        if (!emailInputField.text.Trim().Equals(email))
        {
            email = emailInputField.text.Trim();
            PlayerPrefs.SetString("email", email);
        }
    }

    private void CacheFieldValues()
    {
        name = nameInputField.text.Trim();
        email = emailInputField.text.Trim();

    }

    public void setTrimOriginalPrefix(bool val)
    {
        // PlayerPrefs has no bool type, so true is stored as 1 and false as 0.
        PlayerPrefs.SetInt("TrimOriginalPrefix", (val ? 1 : 0));
    }

    public void setRenameImagePref(bool val)
    {
        PlayerPrefs.SetInt("RenameImages", (val ? 1 : 0));
    }

    public void setDelPrevExports(bool val)
    {
        PlayerPrefs.SetInt("DeletePreviousExports", (val ? 1 : 0));
    }

    public void setHidePrefixPref(bool val)
    {
        PlayerPrefs.SetInt("HidePrefix", (val ? 1 : 0));
    }

    public void setOpenSendGalleryDialogue(bool val)
    {
        PlayerPrefs.SetInt("OpenSendGalleryDialogue", (val ? 1 : 0));
    }

    public void setOpenFolderToggle(bool val)
    {
        PlayerPrefs.SetInt("OpenFolderAfterExport", (val ? 1 : 0));
    }

    public void setExportZipOnlyForDropbox(bool val)
    {
        PlayerPrefs.SetInt("OnlyExportZipToDropbox", (val ? 1 : 0));
    }

    public void setIncludeZipFiles(bool val)
    {
        PlayerPrefs.SetInt("IncludeZipFiles", (val ? 1 : 0));
    }
}
