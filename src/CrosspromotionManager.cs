using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pictures of the cross-promotion entries: the sprite named as the entry's thumb, else the one at
/// the entry's index, else the image is left as it is.
/// </summary>
public class CrosspromotionManager : PersistentLocalSingleton<CrosspromotionManager>
{
	public Sprite[] thumbSprites;

	/// <summary>
	/// Sets the picture once the sheet data is loaded (at once when it already is).
	/// </summary>
	public void setSpriteImage(Image image, int index)
	{
		CustomUnitySingletonPersistent<LocalDataManager>.Instance.getLocalData(() =>
		{
			// The image may be gone by the time the data arrives.
			if (image == null)
			{
				return;
			}

			List<LocalDataObject.CrossPromotionSettings.GameThumb> thumbs = CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData.crossPromotion.thumbs;
			string thumb = index < thumbs.Count ? thumbs[index].thumb : string.Empty;
			Sprite sprite = Array.Find(thumbSprites, s => s.name == thumb);
			if (sprite == null && index < thumbSprites.Length)
			{
				sprite = thumbSprites[index];
			}
			if (sprite != null)
			{
				image.sprite = sprite;
			}
		});
	}
}
