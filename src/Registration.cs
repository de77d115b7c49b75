/*
 * Drives a registration panel that reads name, password and email from labels and validates them.
 * In the Windows editor it sends them to the server as one '$'-separated message ending in a
 * registration tag. A toggle records whether the email may be used, and a dialog shows validation
 * errors. Dismissing the dialog closes the whole panel only when no error was flagged.
 */
using UnityEngine;
using System;

public class Registration : MonoBehaviour
{
    public GameObject RegistrationPanel;
    public UILabel Name;
    public UILabel Password;
    public UILabel Email;
    public GameObject CheckerCanUseMail;
    public GameObject CheckerCantUseMail;
    public GameObject ConfirmAndErrorDialog;
    public UILabel ConfirmAndErrorLabel;

    private bool canusemailbool = false;
    private bool registrationerror = false;
    private string CanUseEmail = "no";

    RegexUtilities CheckMail = new RegexUtilities();

    #region ErrorBool
    /// <summary>
    /// Label texts captured in Start; a field still equal to its starting text counts as not filled
    /// in.
    /// </summary>
    private string defaultemail = null;
    private string defaultname = null;
    private string defaultpassword = null;
    private static string errorstring = null;
    /// <summary>
    /// Fields are joined with '$' and the message ends in '&lt;'-tags, so input holding either
    /// character would break the message layout and is rejected.
    /// </summary>
    private static readonly char[] messageSeparators = { '$', '<' };
    #endregion

    void Start()
    {
        defaultname = Name.text;
        defaultpassword = Password.text;
        defaultemail = Email.text;
    }

    public static void RegistrationSuccessfull()
    {
        errorstring = "registration successfull!";
    }

    /// <summary>
    /// Flips the email permission on each call, swapping which checkmark object is active and the
    /// 'yes'/'no' string sent with the registration.
    /// </summary>
    public void Checker()
    {
        if (canusemailbool)
        {
            CheckerCantUseMail.SetActive(true);
            CheckerCanUseMail.SetActive(false);
            canusemailbool = false;
            CanUseEmail = "no";
        }
        else
        {
            CheckerCantUseMail.SetActive(false);
            CheckerCanUseMail.SetActive(true);
            canusemailbool = true;
            CanUseEmail = "yes";
        }
    }

    public void ConfirmOrErrorSumbit()
    {
        if (registrationerror)
            ConfirmAndErrorDialog.SetActive(false);
        else
        {
            ConfirmAndErrorDialog.SetActive(false);
            Cancel();
        }
    }

    public void Cancel()
    {
        RegistrationPanel.SetActive(false);
    }

	private bool CheckData()
	{
		// Checks run in order: name, password, email, then email format. The first failure sets
		// errorstring and stops.
		if (defaultname == Name.text || Name.text.IndexOfAny(messageSeparators) != -1) {
			errorstring = "PLEASE,ENTER VALID NAME";
			return false;
		} 
		if (defaultpassword == Password.text || Password.text.IndexOfAny(messageSeparators) != -1) {
			errorstring = "PLEASE,ENTER VALID PASSWORD";
			return false;
		}
		if (defaultemail == Email.text || Email.text.IndexOfAny(messageSeparators) != -1) {
			errorstring = "PLEASE,ENTER VALID EMAIL";
			return false;
		}
		if(!CheckMail.IsValidEmail(Email.text)){
			errorstring = "PLEASE,ENTER VALID EMAIL!!FUUUU";
			return false;
		}
		return true;
	}

    public void RegisterCall()
    {
        // Only here are fields checked and a registration sent; other platforms send the same
        // what's-new request that WhatsNewServer does.
        if(Application.platform == RuntimePlatform.WindowsEditor)
        {
            if (CheckData())
                Server.SendMsgToServer(Name.text + "$" + Password.text + "$" + Convert.ToString(GoogleAnalytics.id) + "$UnityEditor$TestVersion$" + Email.text + "$" + CanUseEmail + "$<Registration>");
            else
            {
                ConfirmAndErrorLabel.text = errorstring;
                registrationerror = true;
                ConfirmAndErrorDialog.SetActive(true);
            }
        }
        else if (Constants.IsPolishVersion)
            Server.SendMsgToServer(GoogleAnalytics.id + "<POL><WaitForWhatsNew>");
        else if(Constants.IsPremium)
            Server.SendMsgToServer(GoogleAnalytics.id + "<AM><WaitForWhatsNew>");
        else
            Server.SendMsgToServer(GoogleAnalytics.id + "<RUFTP><WaitForWhatsNew>");
        if (Server.recieveWhatsNew)
        {
            Server.recieveWhatsNew = false;
        }
    }
}
