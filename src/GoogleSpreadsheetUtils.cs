using UnityEngine;
using UnityEngine.Networking;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

/// <summary>
/// The answer of one sheet request, or of a batch (onEndLoadData: status "OK" or "N failed").
/// </summary>
public class SpreadsheetResult
{
	public string status;
	public string responseString;
}

/// <summary>
/// Reads the game's settings sheets from the sheet service into LocalDataObject.
///
/// Address: serviceUrl + sheetId + "/" + worksheet + ".tsv" (+ "?pass=..." for http(s) when a pass
/// is given). serviceUrl defaults to the environment variable SHEETS_URL; without it or a sheet id
/// the request fails harmlessly (a warning, the defaults stay).
///
/// Format: tab-separated UTF-8 text. The first non-blank line is the header, every other one a
/// record; cells are trimmed, missing ones are empty. Numbers in the invariant culture, booleans
/// true/false. A row that can not be read is skipped with a warning.
///   GeneralSettings, AdCodes  name  value  [iTunes]    sets the LocalDataObject field of that name;
///       a PlatformValues field takes value for googlePlay and iTunes (value again when empty).
///   StoreSettings  name  value, or  diamondPack|coinPack  skuIndex  value  defaultPrice
///       (the pack rows, in order, replace the default packs).
///   LocalPrices  name  priceCoins  priceDiamonds
///   CrossPromotion  name  thumb  googlePlay  iTunes
///   Localization  key  EN  DE ...  (header: language codes; merged into language -> key -> text,
///       empty cells skipped, "\n" in a text is a line break)
/// </summary>
public static class GoogleSpreadsheetUtils
{
	public static string serviceUrl = Environment.GetEnvironmentVariable("SHEETS_URL") ?? string.Empty;

	private class Request
	{
		public string name;
		public bool done;
		public bool failed;
	}

	// The requests of each owner not waited for yet.
	private static readonly Dictionary<MonoBehaviour, List<Request>> requestsByOwner =
		new Dictionary<MonoBehaviour, List<Request>>(ReferenceEqualityComparer.Instance);

	/// <summary>
	/// Loads one worksheet in a coroutine on owner; onLoaded gets the text on success only.
	/// </summary>
	public static void getDataFromSpreadsheet(MonoBehaviour owner, int index, string worksheet, string id, string pass, Action<SpreadsheetResult> onLoaded)
	{
		Request request = new Request { name = worksheet + " (" + index + ")" };
		if (!requestsByOwner.ContainsKey(owner))
		{
			requestsByOwner[owner] = new List<Request>();
		}
		requestsByOwner[owner].Add(request);

		if (string.IsNullOrEmpty(serviceUrl) || string.IsNullOrEmpty(id))
		{
			Debug.LogWarning("Spreadsheet " + request.name + ": no sheet service or id, defaults kept");
			request.failed = true;
			request.done = true;
			return;
		}

		string url = serviceUrl.TrimEnd('/') + "/" + id + "/" + worksheet + ".tsv";
		if (!string.IsNullOrEmpty(pass) && !url.StartsWith("file:"))
		{
			url += "?pass=" + Uri.EscapeDataString(pass);
		}
		owner.StartCoroutine(load(request, url, onLoaded));
	}

	/// <summary>
	/// Calls onEnd, at the earliest on the next frame, once every request started so far for owner
	/// has ended.
	/// </summary>
	public static void onEndLoadData(MonoBehaviour owner, Action<SpreadsheetResult> onEnd)
	{
		List<Request> batch;
		if (!requestsByOwner.Remove(owner, out batch))
		{
			batch = new List<Request>();
		}
		owner.StartCoroutine(waitFor(batch, onEnd));
	}

	private static IEnumerator load(Request request, string url, Action<SpreadsheetResult> onLoaded)
	{
		UnityWebRequest www = UnityWebRequest.Get(url);
		yield return www.SendWebRequest();

		string error = www.result == UnityWebRequest.Result.Success ? null : www.error ?? www.result.ToString();
		if (error == null)
		{
			try
			{
				onLoaded(new SpreadsheetResult { status = "OK", responseString = www.downloadHandler.text });
			}
			catch (Exception ex)
			{
				error = ex.Message;
			}
		}

		if (error != null)
		{
			Debug.LogWarning("Spreadsheet " + request.name + " failed: " + error + " [" + url + "], defaults kept");
			request.failed = true;
		}
		request.done = true;
	}

	private static IEnumerator waitFor(List<Request> batch, Action<SpreadsheetResult> onEnd)
	{
		do
		{
			yield return null;
		}
		while (batch.Exists(r => !r.done));

		int failed = batch.FindAll(r => r.failed).Count;
		onEnd(new SpreadsheetResult { status = failed == 0 ? "OK" : failed + " failed" });
	}

	public static void parseGeneralSettings(LocalDataObject data, string text)
	{
		forEachRow(text, row => setField(data, row));
	}

	public static void parseAdCodes(LocalDataObject data, string text)
	{
		forEachRow(text, row => setField(data, row));
	}

	public static void parseStoreSettings(LocalDataObject.StoreSettings settings, string text)
	{
		List<LocalDataObject.StoreSettings.GameCurrency> diamondPacks = new List<LocalDataObject.StoreSettings.GameCurrency>();
		List<LocalDataObject.StoreSettings.GameCurrency> coinPacks = new List<LocalDataObject.StoreSettings.GameCurrency>();

		forEachRow(text, row =>
		{
			if (row[0] != "diamondPack" && row[0] != "coinPack")
			{
				setField(settings, row);
				return;
			}

			(row[0] == "diamondPack" ? diamondPacks : coinPacks).Add(new LocalDataObject.StoreSettings.GameCurrency
			{
				skuIndex = Convert.ToInt32(cell(row, 1), CultureInfo.InvariantCulture),
				value = Convert.ToInt32(cell(row, 2), CultureInfo.InvariantCulture),
				defaultPrice = Convert.ToSingle(cell(row, 3), CultureInfo.InvariantCulture)
			});
		});

		if (diamondPacks.Count > 0)
		{
			settings.diamondPacks = diamondPacks.ToArray();
		}
		if (coinPacks.Count > 0)
		{
			settings.coinPacks = coinPacks.ToArray();
		}
	}

	public static void parseLocalPrices(ref LocalDataObject.LocalItemsSettings.ItemPrices[] prices, string text)
	{
		List<LocalDataObject.LocalItemsSettings.ItemPrices> list = new List<LocalDataObject.LocalItemsSettings.ItemPrices>();
		forEachRow(text, row => list.Add(new LocalDataObject.LocalItemsSettings.ItemPrices
		{
			name = row[0],
			priceCoins = Convert.ToInt32(cell(row, 1), CultureInfo.InvariantCulture),
			priceDiamonds = Convert.ToInt32(cell(row, 2), CultureInfo.InvariantCulture)
		}));

		if (list.Count > 0)
		{
			prices = list.ToArray();
		}
	}

	public static void parseArrayDataToList(ref List<LocalDataObject.CrossPromotionSettings.GameThumb> thumbs, string text)
	{
		List<LocalDataObject.CrossPromotionSettings.GameThumb> list = new List<LocalDataObject.CrossPromotionSettings.GameThumb>();
		forEachRow(text, row => list.Add(new LocalDataObject.CrossPromotionSettings.GameThumb(row[0], cell(row, 1), cell(row, 2), cell(row, 3))));

		if (list.Count > 0)
		{
			thumbs = list;
		}
	}

	public static void parseArrayDataToDictionary(Dictionary<string, Dictionary<string, string>> strings, string text)
	{
		List<string[]> rows = readRows(text);
		for (int r = 1; r < rows.Count; r++)
		{
			for (int column = 1; column < rows[0].Length; column++)
			{
				string language = rows[0][column];
				string value = cell(rows[r], column);
				if (value.Length == 0)
				{
					continue;
				}

				if (!strings.ContainsKey(language))
				{
					strings[language] = new Dictionary<string, string>();
				}
				strings[language][rows[r][0]] = value.Replace("\\n", "\n");
			}
		}
	}

	/// <summary>
	/// Every non-blank line split on tabs, cells trimmed; the first one is the header.
	/// </summary>
	private static List<string[]> readRows(string text)
	{
		List<string[]> rows = new List<string[]>();
		foreach (string line in text.Split('\n'))
		{
			if (line.Trim().Length > 0)
			{
				rows.Add(Array.ConvertAll(line.Split('\t'), value => value.Trim()));
			}
		}
		return rows;
	}

	private static void forEachRow(string text, Action<string[]> parse)
	{
		List<string[]> rows = readRows(text);
		for (int r = 1; r < rows.Count; r++)
		{
			try
			{
				parse(rows[r]);
			}
			catch (Exception ex)
			{
				Debug.LogWarning("Sheet row '" + string.Join(" | ", rows[r]) + "' skipped: " + ex.Message);
			}
		}
	}

	private static string cell(string[] row, int index)
	{
		return index < row.Length ? row[index] : string.Empty;
	}

	/// <summary>
	/// Sets the field named in the row's first cell from the next cell(s).
	/// </summary>
	private static void setField(object target, string[] row)
	{
		FieldInfo field = target.GetType().GetField(row[0]);
		if (field == null)
		{
			throw new ArgumentException("unknown name");
		}

		if (field.FieldType == typeof(LocalDataObject.PlatformValues))
		{
			string iTunes = cell(row, 2);
			field.SetValue(target, new LocalDataObject.PlatformValues { googlePlay = row[1], iTunes = iTunes.Length > 0 ? iTunes : row[1] });
		}
		else
		{
			field.SetValue(target, Convert.ChangeType(cell(row, 1), field.FieldType, CultureInfo.InvariantCulture));
		}
	}
}
