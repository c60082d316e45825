/*
 * Answers the Clicked message by calling PPPromoBinding.moreGreatApps, and does nothing else.
 */
using UnityEngine;

public class MoreApps : MonoBehaviour
{
	private void Clicked()
	{	
		PPPromoBinding.moreGreatApps();
	}
}
