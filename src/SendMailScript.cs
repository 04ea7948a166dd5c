/*
 * Opens the device's mail client with a prepared message. send_mail builds a support mail whose
 * subject carries the app version and whose body lists the OS, device model and graphics details.
 * send shows a loading panel and runs send_routine, which steps through a "Connecting" text and
 * opens a mail to the branding contact with the user's subject and text. It then shows a thank-you
 * and hides the panel after thanks_delay.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class SendMailScript : MonoBehaviour
{
    public InputField subject_field;
    public InputField mail_field;

    public GameObject loading_send;

    public Text send_status;
    public Text send_output;

    float step_delay = 0.5f;
    float thanks_delay = 3f;

    void Start()
    {
        loading_send.SetActive(false);
    }

    public void send_mail()
    {
        string email = "support@studio.example";

        string subject = EscapeURL("Word Grid V:" + Application.version);
        string cr = System.Environment.NewLine;
        string body = EscapeURL("[OS: " + SystemInfo.operatingSystem + "]" + cr + "[Model: " + SystemInfo.deviceModel + "]" + cr + "[System: " + SystemInfo.graphicsDeviceVendor + "]" + cr + "[GPU: " + SystemInfo.graphicsDeviceName + "]" + cr + cr);

        Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
    }

    string EscapeURL(string url)
    {
        return WWW.EscapeURL(url).Replace("+", "%20");
    }

    public void send()
    {
        loading_send.SetActive(true);
        StartCoroutine(send_routine());
    }

    IEnumerator send_routine()
    {
        send_status.color = Color.white;
        send_output.color = Color.white;
        // Each wait loop adds frame time until step_delay (0.5 s) has passed, so the dots appear
        // about half a second apart and the mail opens after about 2 seconds.
        for (float i = 0f; i < step_delay; i += Time.deltaTime)
        {
            yield return null;
        }

        send_status.text = "Connecting.";

        for (float i = 0f; i < step_delay; i += Time.deltaTime)
        {
            yield return null;
        }

        send_status.text = "Connecting..";

        for (float i = 0f; i < step_delay; i += Time.deltaTime)
        {
            yield return null;
        }

        send_status.text = "Connecting...";

        for (float i = 0f; i < step_delay; i += Time.deltaTime)
        {
            yield return null;
        }

        // The user's subject and text are URL-escaped so that characters such as & or ? cannot
        // break the mailto query.
        string url = string.Format("mailto:{0}?subject={1}&body={2}", brandings.instance.contact_link, WWW.EscapeURL(subject_field.text), WWW.EscapeURL(mail_field.text));

        Application.OpenURL(url);

        send_status.color = Color.green;
        send_status.text = "Thank you!";
        send_output.text = "Thank you for your mail!";

        // The thank-you text stays for thanks_delay (3 s) before the panel is hidden.
        for (float i = 0f; i < thanks_delay; i += Time.deltaTime)
        {
            yield return null;
        }

        loading_send.SetActive(false);
    }

    void Update()
    {

    }
}
