/*
 * Toggle switch. Anything entering its trigger flips IsOn, swaps the sprite and sends the on or
 * off message name to each receiver via SendMessage.
 */
using UnityEngine;

public class FactoryButton : MonoBehaviour {

	public bool IsOn;
	public Sprite OnSprite;
	public Sprite OffSprite;
	public string OnMessage;
	public string OffMessage;
	public GameObject[] MessageRecievers;

	public void OnTriggerEnter2D(Collider2D other)
	{
		SwitchButton();
	}

	public void SwitchButton()
	{
		IsOn = !IsOn;
		
		if (IsOn)
		{
			(renderer as SpriteRenderer).sprite = OnSprite;
			// An empty message name skips sending. DontRequireReceiver lets a receiver lack the
			// method without an error.
			if (OnMessage != string.Empty)
			{
				foreach (GameObject reciever in MessageRecievers)
				{
					reciever.SendMessage(OnMessage, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		else
		{
			(renderer as SpriteRenderer).sprite = OffSprite;
			if (OffMessage != string.Empty)
			{
				foreach (GameObject reciever in MessageRecievers)
				{
					reciever.SendMessage(OffMessage, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
}
