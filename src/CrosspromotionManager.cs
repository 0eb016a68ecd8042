using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pictures of the cross-promotion entries: an entry's thumb name is looked up among thumbSprites
/// by sprite name; without a match the sprite at the entry's index is used; without sprites the
/// image is left as it is.
/// </summary>
public class CrosspromotionManager : PersistentLocalSingleton<CrosspromotionManager>
{
	public Sprite[] thumbSprites;

	/// <summary>
	/// Sets the picture once the sheet data is loaded (at once when it already is).
	/// </summary>
	public void setSpriteImage(Image image, int index)
	{
		if (image == null)
		{
			return;
		}

		if (CustomUnitySingletonPersistent<LocalDataManager>.hasInstance)
		{
			CustomUnitySingletonPersistent<LocalDataManager>.Instance.getLocalData(() =>
			{
				// The image may be gone by the time the data arrives.
				if (image != null)
				{
					apply(image, index);
				}
			});
		}
		else
		{
			apply(image, index);
		}
	}

	private void apply(Image image, int index)
	{
		Sprite sprite = spriteFor(index);
		if (sprite != null)
		{
			image.sprite = sprite;
		}
	}

	/// <summary>
	/// The thumb of entry index, or null when there is none.
	/// </summary>
	public Sprite spriteFor(int index)
	{
		if (thumbSprites == null || thumbSprites.Length == 0)
		{
			return null;
		}

		string thumb = null;
		if (CustomUnitySingletonPersistent<LocalDataManager>.hasInstance)
		{
			LocalDataObject data = CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData;
			if (data != null && index >= 0 && index < data.crossPromotion.thumbs.Count)
			{
				thumb = data.crossPromotion.thumbs[index].thumb;
			}
		}

		if (!string.IsNullOrEmpty(thumb))
		{
			foreach (Sprite sprite in thumbSprites)
			{
				if (sprite != null && sprite.name == thumb)
				{
					return sprite;
				}
			}
			foreach (Sprite sprite in thumbSprites)
			{
				if (sprite != null && string.Equals(sprite.name, thumb, System.StringComparison.OrdinalIgnoreCase))
				{
					return sprite;
				}
			}
		}

		return index >= 0 && index < thumbSprites.Length ? thumbSprites[index] : null;
	}
}
