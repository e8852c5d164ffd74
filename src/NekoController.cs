/*
 * Advances the attached UISprite through charactorNames, one step per ChangeCharactor call,
 * wrapping back to the first.
 */
using UnityEngine;

public class NekoController : MonoBehaviour
{
	public string[] charactorNames;
	int charactor;

	//ねこを次の絵に変える
	public void ChangeCharactor()
	{
		charactor = (charactor + 1) % charactorNames.Length;
		GetComponent<UISprite>().spriteName = charactorNames[charactor];
	}
}
