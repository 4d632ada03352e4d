/*
 * Collects a gallery submission from form fields, checks it, and hands a composed plain-text body
 * and subject to the screenshotter's upload coroutine. SendEmail drives the flow: it confirms
 * connectivity, clears every status message, then stops at the first failed check (required
 * fields, e-mail format, a Dropbox folder link, unaccepted terms) and shows the matching message.
 * On success it saves some fields to PlayerPrefs and starts the upload and notification
 * coroutines. The status message objects are shared state; they are cleared before each outcome so
 * only one stays visible.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;

public class GallerySubmitter : MonoBehaviour
{
    public GameObject sendGalleryDialogue;

    public TMP_InputField senderName;
    public TMP_InputField senderEmail;
    public TMP_InputField galleryAuthor;
    public TMP_InputField galleryTitle;
    public TMP_InputField galleryDescription;
    public TMP_InputField galleryURL;
    public TMP_InputField desiredCaldevelURL;
    public TMP_InputField galleryCopyright;

    public GameObject incompleteSubmissionMessage;
    public GameObject dropboxFolderWarning;
    public GameObject successMessage;
    public GameObject errorMessage;
    public GameObject acceptTermsMessage;

    public Toggle acceptTermsAndConditions;

    public Screenshotter screenshotter;
    
    private const string supportEmailAddress = "support@gallery.example";

    public string getEmailBody()
    {
        string emailBody = "";
        if (senderName.text != string.Empty)
        {
            emailBody += senderName.text + " would like to submit their gallery for publishing!\n";
        }
        else
        {
            emailBody += "A user of ixvatixGenerator would like to submit their gallery for publishing!\n";
        }

        emailBody += "E-Mail: " + senderEmail.text + "\n ";
        emailBody += "Gallery Author: " + galleryAuthor.text + "\n ";
        emailBody += "Gallery Title: " + galleryTitle.text + "\n ";

        if (galleryDescription.text != string.Empty)
        {
            emailBody += "<b>Gallery Description: " + galleryDescription.text + "\n ";
        }
        
        // The gallery link is rewritten first, so a link ending in "&dl=0" is sent ending in
        // "&dl=1".
        emailBody += "Gallery URL: " + makeDropboxLinkDirectDownload(galleryURL.text) + "\n ";
        
        if (desiredCaldevelURL.text != string.Empty)
        {
            // Lowercased so the requested address does not depend on how the user typed it.
            emailBody += "Preferred caldeVel URL: " + desiredCaldevelURL.text.ToLower() + "\n ";
        }
        
        if (galleryCopyright.text != string.Empty)
        {
            emailBody += "Music copyright: " + galleryCopyright.text + "\n ";
        }
            
        emailBody += "Date and time: " + DateTime.Now.ToString("yyyy-MM-dd---HH-mm-ss") + "\n ";
        emailBody += "Product: " + Application.productName + " Version: " + Application.version + " "
            + 10 + " 2025-06-06";
        return emailBody;
    }
    
    public bool IsValidEmail(string email)
    {
        string pattern = "^[\\w-\\.]+@([\\w-]+\\.)+[\\w-]{2,4}$";
        return Regex.IsMatch(email, pattern);
    }

    private void ExportToFiles_OnEmailSendCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
    {
        MailSender.Settings = new MailSender.SmtpSettings
        {
            Host = "smtp.mail.example",
            Port = 587,
            SenderAddress = "sender@mail.example",
            Password = "<SMTP_PASSWORD>"
        };
        // A cancelled send and a failed send both show the error message.
        if (e.Cancelled || e.Error != null)
        {
            Debug.Log(Time.frameCount.ToString() + "Feedback not sent: " + (e.Error != null ? e.Error.ToString() : "cancelled"));
            incompleteSubmissionMessage.SetActive(false);
            dropboxFolderWarning.SetActive(false);
            successMessage.SetActive(false);
            errorMessage.SetActive(true);
        }
        else
        {
            Debug.Log(Time.frameCount.ToString() + " Feedback successfully sent.");
            incompleteSubmissionMessage.SetActive(false);
            dropboxFolderWarning.SetActive(false);
            successMessage.SetActive(true);
            errorMessage.SetActive(false);
        }
    }

    public void SendEmail()
    {
        // Refreshes the check before reading it; when offline the method returns with no message
        // shown.
        Crosstales.Common.Util.Singleton<Crosstales.OnlineCheck.OnlineCheck>.Instance.Refresh(false);
        if (!Crosstales.Common.Util.Singleton<Crosstales.OnlineCheck.OnlineCheck>.Instance.isInternetAvailable)
        {
            return;
        }

        // Clears earlier results so the message set below is the only one visible.
        SetSubmissionMessagesInactive();
        if (senderName.text == string.Empty || senderEmail.text == string.Empty 
            || !IsValidEmail(senderEmail.text) || galleryAuthor.text == string.Empty 
            || galleryURL.text == string.Empty || senderName.text == string.Empty 
            || galleryTitle.text == string.Empty)
        {
            incompleteSubmissionMessage.SetActive(true);
            return;
        }
        // only dropbox folder is selected
        if (galleryURL.text.Contains("/fo/", StringComparison.OrdinalIgnoreCase) && galleryURL.text.Contains("dropbox", StringComparison.OrdinalIgnoreCase))
        {
            dropboxFolderWarning.SetActive(true);
            return;
        }

        if (!acceptTermsAndConditions.isOn)
        {
            acceptTermsMessage.SetActive(true);
            return;
        }
        
        // Saved only after every check has passed, so a rejected attempt leaves the stored values
        // as they were.
        PlayerPrefs.SetString("email", senderEmail.text);
        PlayerPrefs.SetString("author", galleryAuthor.text);
        PlayerPrefs.SetString("name", senderName.text);
        string galleryTitleForEmail = "Unnamed gallery submission";
        if (galleryTitle.text != string.Empty)
        {
            // The title is wrapped in quotes to form the subject passed with the body.
            galleryTitleForEmail = "Gallery submission \"" + galleryTitle.text + "\"";
        }
        // Both coroutines start in the same frame, so the notification does not wait for the
        // upload to finish.
        StartCoroutine(screenshotter.UploadLogCoroutine(getEmailBody(), 
            galleryTitleForEmail));
        StartCoroutine(gameObject.GetComponent<SupportEmailChecker>().showMessageSentNotification(60));
    }

    /// <summary>
    /// Only a link ending in "&amp;dl=0", in any case, is changed: the last four characters are
    /// dropped and "dl=1" appended, e.g. "x?a=1&amp;dl=0" becomes "x?a=1&amp;dl=1". A link ending
    /// in "?dl=0" is returned unchanged.
    /// </summary>
    private string makeDropboxLinkDirectDownload(string inputString)
    {
        if (inputString.EndsWith("&dl=0", StringComparison.OrdinalIgnoreCase))
        {
            return inputString.Substring(0, inputString.Length -4) + "dl=1";
        }

        return inputString;
    }

    void Start()
    {
        
    }

    // Only scrambled copies in ProjectManager call these; the readable one calls SetSubmissionMessagesInactive.
    public void ShowIncompleteAndTerms() => SetSubmissionMessagesInactive();
    public void ShowSuccessWithTermsOff() => SetSubmissionMessagesInactive();

    /// <summary>
    /// Hides all five status messages, including the terms message, which the completion handler
    /// does not touch.
    /// </summary>
    public void SetSubmissionMessagesInactive()
    {
        incompleteSubmissionMessage.SetActive(false);
        dropboxFolderWarning.SetActive(false);
        successMessage.SetActive(false);
        errorMessage.SetActive(false);
        acceptTermsMessage.SetActive(false);
    }
}
