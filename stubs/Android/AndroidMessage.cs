// Stand-in for the Android plugin's native message popup (AndroidMessage): a plain stand-in. Create
// records the dialog's title and message in Shown instead of showing it.
using System.Collections.Generic;

public class AndroidMessage
{
	public static List<AndroidMessage> Shown = new List<AndroidMessage>();

	public string title;
	public string message;

	public static AndroidMessage Create(string title, string message)
	{
		AndroidMessage dialog = new AndroidMessage();
		dialog.title = title;
		dialog.message = message;
		Shown.Add(dialog);
		return dialog;
	}
}
