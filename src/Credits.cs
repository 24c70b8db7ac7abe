/*
 * Button handlers that open the game makers' Google+, Facebook and Twitter pages and their website
 * in the system browser through Application.OpenURL.
 */
using UnityEngine;

public class Credits : MonoBehaviour
{
	public void OnGooglePlusClicked()
	{
		Application.OpenURL("https://plus.google.com/000000000000000000000/posts");
	}

	public void OnFacebookClicked()
	{
		Application.OpenURL("https://www.facebook.com/SampleGameMakers");
	}

	public void OnTwitterClicked()
	{
		Application.OpenURL("https://twitter.com/SampleGameMakers");
	}

	public void OnGartelorClicked()
	{
		Application.OpenURL("http://gamemakers.example/");
	}

}
