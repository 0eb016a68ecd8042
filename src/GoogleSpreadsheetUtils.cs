using UnityEngine;
using UnityEngine.Networking;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

/// <summary>
/// The answer of one sheet request (getDataFromSpreadsheet) or of a whole batch (onEndLoadData).
/// status is "OK" on success; otherwise the error (one request) or "N failed" (a batch).
/// </summary>
public class SpreadsheetResult
{
	public string status;
	public string responseString;
	// Which request this was (-1 for a batch summary).
	public int index = -1;
	public string worksheet;
}

/// <summary>
/// Reads the game's settings sheets from the sheet service and parses them into LocalDataObject.
///
/// Address: serviceUrl + sheetId + "/" + worksheet + ".tsv", plus "?pass=..." for http(s) services
/// when a pass is given (a file:// service has no query). serviceUrl defaults to the environment
/// variable SHEETS_URL; an empty serviceUrl or sheet id makes the request fail harmlessly (a
/// warning, the parser is not called, the defaults stay).
///
/// Sheet format (all worksheets): plain tab-separated text, UTF-8. The first non-blank row is the
/// header; every following line is one record; cells are split on TAB and trimmed; '\r' is
/// tolerated; blank lines are skipped; missing trailing cells count as empty. Numbers use the
/// invariant culture ("0.99"). Booleans: true/false, 1/0, yes/no (any case).
///
///   GeneralSettings  name  value  [iTunesValue]
///       Sets the LocalDataObject field of that name (string, int, float, bool). For a
///       PlatformValues field, value is googlePlay and the third cell iTunes (when the third cell
///       is missing, value serves both stores).
///   AdCodes          name  googlePlay  iTunes
///       Sets the LocalDataObject PlatformValues field of that name (same missing-cell rule).
///   StoreSettings    name  value  [packValue  packDefaultPrice]
///       Scalar rows set the StoreSettings field of that name (startDiamonds, startCoins,
///       videoAdsRewardDiamonds, diamondPrefix, coinPrefix). Pack rows
///       "diamondPack  skuIndex  value  defaultPrice" (and "coinPack ...") build the pack arrays
///       in row order and replace the defaults when the sheet has at least one such row.
///   LocalPrices      name  priceCoins  priceDiamonds
///       Replaces the price array when the sheet has at least one valid row.
///   CrossPromotion   name  thumb  googlePlay  iTunes
///       Replaces the thumb list when the sheet has at least one valid row (an empty link falls
///       back to the default developer page, see GameThumb).
///   Localization     key  EN  DE  ...   (header: first cell anything, then language codes)
///       Each row gives the key's text per language; merged into language -> key -> text, so a
///       later sheet adds keys and overrides the same keys. Empty cells are skipped. The two
///       characters "\n" in a text stand for a line break.
/// A row with an unknown name or a bad value is skipped with a warning; the rest is kept.
/// </summary>
public static class GoogleSpreadsheetUtils
{
	/// <summary>
	/// Base address of the sheet service, e.g. "file:///path/sheets/" or "https://host/sheets/".
	/// </summary>
	public static string serviceUrl = Environment.GetEnvironmentVariable("SHEETS_URL") ?? string.Empty;

	private class PendingRequest
	{
		public int index;
		public string worksheet;
		public bool done;
		public bool failed;
		// Taken into account by an onEndLoadData call already.
		public bool claimed;
	}

	private static readonly Dictionary<MonoBehaviour, List<PendingRequest>> requestsByOwner =
		new Dictionary<MonoBehaviour, List<PendingRequest>>(ReferenceEqualityComparer.Instance);

	#region REQUESTS
	/// <summary>
	/// Starts a coroutine on owner that loads one worksheet; onLoaded gets the text on success only.
	/// </summary>
	public static void getDataFromSpreadsheet(MonoBehaviour owner, int index, string worksheet, string id, string pass, Action<SpreadsheetResult> onLoaded)
	{
		if (owner == null)
		{
			Debug.LogWarning("Spreadsheet " + worksheet + ": no owner to run the request on");
			return;
		}

		PendingRequest request = new PendingRequest { index = index, worksheet = worksheet };
		requestsFor(owner).Add(request);

		if (string.IsNullOrEmpty(serviceUrl) || string.IsNullOrEmpty(id))
		{
			Debug.LogWarning("Spreadsheet " + worksheet + " (" + index + "): " + (string.IsNullOrEmpty(serviceUrl) ? "no sheet service address set" : "no sheet id") + ", defaults kept");
			request.failed = true;
			request.done = true;
			return;
		}

		if (!owner.gameObject.activeInHierarchy)
		{
			// A coroutine cannot run on an inactive object.
			Debug.LogWarning("Spreadsheet " + worksheet + " (" + index + "): " + owner.name + " is inactive, defaults kept");
			request.failed = true;
			request.done = true;
			return;
		}

		owner.StartCoroutine(requestRoutine(request, buildUrl(worksheet, id, pass), onLoaded));
	}

	/// <summary>
	/// Calls onEnd once every request started so far for owner has ended (failed ones included),
	/// at the earliest on the next frame. status is "OK" or "N failed".
	/// </summary>
	public static void onEndLoadData(MonoBehaviour owner, Action<SpreadsheetResult> onEnd)
	{
		if (owner == null)
		{
			Debug.LogWarning("Spreadsheet: no owner to wait on");
			return;
		}

		if (!owner.gameObject.activeInHierarchy)
		{
			Debug.LogWarning("Spreadsheet: " + owner.name + " is inactive, cannot wait for its sheets");
			return;
		}

		List<PendingRequest> batch = new List<PendingRequest>();
		foreach (PendingRequest request in requestsFor(owner))
		{
			// Requests not waited for yet, and those still running.
			if (!request.claimed || !request.done)
			{
				request.claimed = true;
				batch.Add(request);
			}
		}

		owner.StartCoroutine(waitRoutine(owner, batch, onEnd));
	}

	private static string buildUrl(string worksheet, string id, string pass)
	{
		string url = serviceUrl;
		if (!url.EndsWith("/"))
		{
			url += "/";
		}
		url += Uri.EscapeDataString(id) + "/" + Uri.EscapeDataString(worksheet) + ".tsv";

		if (!string.IsNullOrEmpty(pass) && !url.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
		{
			url += "?pass=" + Uri.EscapeDataString(pass);
		}
		return url;
	}

	private static IEnumerator requestRoutine(PendingRequest request, string url, Action<SpreadsheetResult> onLoaded)
	{
		UnityWebRequest www = null;
		UnityWebRequestAsyncOperation operation = null;
		string error = null;

		try
		{
			www = UnityWebRequest.Get(url);
			operation = www.SendWebRequest();
		}
		catch (Exception ex)
		{
			error = ex.Message;
		}

		if (operation != null)
		{
			yield return operation;
		}

		if (error == null && www.result != UnityWebRequest.Result.Success)
		{
			error = string.IsNullOrEmpty(www.error) ? www.result.ToString() : www.error;
		}

		if (error != null)
		{
			Debug.LogWarning("Spreadsheet " + request.worksheet + " (" + request.index + ") failed: " + error + " [" + url + "], defaults kept");
			request.failed = true;
			request.done = true;
			yield break;
		}

		SpreadsheetResult result = new SpreadsheetResult
		{
			status = "OK",
			responseString = www.downloadHandler != null ? www.downloadHandler.text : string.Empty,
			index = request.index,
			worksheet = request.worksheet
		};

		try
		{
			if (onLoaded != null)
			{
				onLoaded(result);
			}
		}
		catch (Exception ex)
		{
			Debug.LogWarning("Spreadsheet " + request.worksheet + " (" + request.index + ") could not be parsed: " + ex.Message);
			request.failed = true;
		}

		request.done = true;
	}

	private static IEnumerator waitRoutine(MonoBehaviour owner, List<PendingRequest> batch, Action<SpreadsheetResult> onEnd)
	{
		yield return null;

		while (batch.Exists(r => !r.done))
		{
			yield return null;
		}

		List<PendingRequest> list;
		if (requestsByOwner.TryGetValue(owner, out list))
		{
			list.RemoveAll(r => r.done && r.claimed);
		}

		List<string> failed = new List<string>();
		foreach (PendingRequest request in batch)
		{
			if (request.failed)
			{
				failed.Add(request.worksheet + " (" + request.index + ")");
			}
		}

		SpreadsheetResult result = new SpreadsheetResult
		{
			status = failed.Count == 0 ? "OK" : failed.Count + " failed",
			responseString = failed.Count == 0
				? batch.Count + " sheets loaded"
				: failed.Count + " of " + batch.Count + " sheets failed: " + string.Join(", ", failed)
		};

		if (onEnd != null)
		{
			try
			{
				onEnd(result);
			}
			catch (Exception ex)
			{
				Debug.LogException(ex);
			}
		}
	}

	private static List<PendingRequest> requestsFor(MonoBehaviour owner)
	{
		// Owners that were destroyed are forgotten.
		List<MonoBehaviour> gone = null;
		foreach (MonoBehaviour key in requestsByOwner.Keys)
		{
			if (key == null && !ReferenceEquals(key, owner))
			{
				(gone ?? (gone = new List<MonoBehaviour>())).Add(key);
			}
		}
		if (gone != null)
		{
			foreach (MonoBehaviour key in gone)
			{
				requestsByOwner.Remove(key);
			}
		}

		List<PendingRequest> list;
		if (!requestsByOwner.TryGetValue(owner, out list))
		{
			list = new List<PendingRequest>();
			requestsByOwner[owner] = list;
		}
		return list;
	}
	#endregion

	#region PARSERS
	public static void parseGeneralSettings(LocalDataObject data, string text)
	{
		foreach (string[] row in readRows(text, out string[] header))
		{
			string name = cell(row, 0);
			FieldInfo field = findField(typeof(LocalDataObject), name);
			if (field == null)
			{
				Debug.LogWarning("GeneralSettings: unknown setting '" + name + "'");
				continue;
			}
			setField(data, field, cell(row, 1), row.Length > 2 ? cell(row, 2) : null, "GeneralSettings");
		}
	}

	public static void parseAdCodes(LocalDataObject data, string text)
	{
		foreach (string[] row in readRows(text, out string[] header))
		{
			string name = cell(row, 0);
			FieldInfo field = findField(typeof(LocalDataObject), name);
			if (field == null || field.FieldType != typeof(LocalDataObject.PlatformValues))
			{
				Debug.LogWarning("AdCodes: unknown ad code '" + name + "'");
				continue;
			}
			setField(data, field, cell(row, 1), row.Length > 2 ? cell(row, 2) : null, "AdCodes");
		}
	}

	public static void parseStoreSettings(LocalDataObject.StoreSettings settings, string text)
	{
		List<LocalDataObject.StoreSettings.GameCurrency> diamondPacks = new List<LocalDataObject.StoreSettings.GameCurrency>();
		List<LocalDataObject.StoreSettings.GameCurrency> coinPacks = new List<LocalDataObject.StoreSettings.GameCurrency>();

		foreach (string[] row in readRows(text, out string[] header))
		{
			string name = cell(row, 0);
			bool isDiamondPack = name.Equals("diamondPack", StringComparison.OrdinalIgnoreCase);
			bool isCoinPack = name.Equals("coinPack", StringComparison.OrdinalIgnoreCase);

			if (isDiamondPack || isCoinPack)
			{
				LocalDataObject.StoreSettings.GameCurrency pack = new LocalDataObject.StoreSettings.GameCurrency();
				if (!tryParseInt(cell(row, 1), out pack.skuIndex) || !tryParseInt(cell(row, 2), out pack.value) || !tryParseFloat(cell(row, 3), out pack.defaultPrice))
				{
					Debug.LogWarning("StoreSettings: bad pack row '" + string.Join(" | ", row) + "'");
					continue;
				}
				(isDiamondPack ? diamondPacks : coinPacks).Add(pack);
				continue;
			}

			FieldInfo field = findField(typeof(LocalDataObject.StoreSettings), name);
			if (field == null)
			{
				Debug.LogWarning("StoreSettings: unknown setting '" + name + "'");
				continue;
			}
			setField(settings, field, cell(row, 1), null, "StoreSettings");
		}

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
		foreach (string[] row in readRows(text, out string[] header))
		{
			LocalDataObject.LocalItemsSettings.ItemPrices item = new LocalDataObject.LocalItemsSettings.ItemPrices { name = cell(row, 0) };
			if (!tryParseInt(orZero(cell(row, 1)), out item.priceCoins) || !tryParseInt(orZero(cell(row, 2)), out item.priceDiamonds))
			{
				Debug.LogWarning("LocalPrices: bad row '" + string.Join(" | ", row) + "'");
				continue;
			}
			list.Add(item);
		}

		if (list.Count > 0)
		{
			prices = list.ToArray();
		}
	}

	public static void parseArrayDataToList(ref List<LocalDataObject.CrossPromotionSettings.GameThumb> thumbs, string text)
	{
		List<LocalDataObject.CrossPromotionSettings.GameThumb> list = new List<LocalDataObject.CrossPromotionSettings.GameThumb>();
		foreach (string[] row in readRows(text, out string[] header))
		{
			list.Add(new LocalDataObject.CrossPromotionSettings.GameThumb(cell(row, 0), cell(row, 1), cell(row, 2), cell(row, 3)));
		}

		if (list.Count > 0)
		{
			thumbs = list;
		}
	}

	public static void parseArrayDataToDictionary(Dictionary<string, Dictionary<string, string>> strings, string text)
	{
		List<string[]> rows = readRows(text, out string[] header);
		if (header == null)
		{
			return;
		}

		foreach (string[] row in rows)
		{
			string key = cell(row, 0);
			for (int column = 1; column < header.Length; column++)
			{
				string language = header[column];
				string value = cell(row, column);
				if (language.Length == 0 || value.Length == 0)
				{
					continue;
				}

				Dictionary<string, string> texts;
				if (!strings.TryGetValue(language, out texts))
				{
					texts = new Dictionary<string, string>();
					strings[language] = texts;
				}
				texts[key] = value.Replace("\\n", "\n");
			}
		}
	}
	#endregion

	#region HELPERS
	/// <summary>
	/// The rows after the header; header is null for an empty text.
	/// </summary>
	private static List<string[]> readRows(string text, out string[] header)
	{
		header = null;
		List<string[]> rows = new List<string[]>();
		if (string.IsNullOrEmpty(text))
		{
			return rows;
		}

		foreach (string rawLine in text.TrimStart('\uFEFF').Split('\n'))
		{
			string line = rawLine.TrimEnd('\r');
			if (line.Trim().Length == 0)
			{
				continue;
			}

			string[] cells = line.Split('\t');
			for (int i = 0; i < cells.Length; i++)
			{
				cells[i] = cells[i].Trim();
			}

			if (header == null)
			{
				header = cells;
			}
			else if (cells[0].Length > 0)
			{
				rows.Add(cells);
			}
		}
		return rows;
	}

	private static string cell(string[] row, int index)
	{
		return index < row.Length ? row[index] : string.Empty;
	}

	private static string orZero(string value)
	{
		return value.Length == 0 ? "0" : value;
	}

	private static FieldInfo findField(Type type, string name)
	{
		if (string.IsNullOrEmpty(name))
		{
			return null;
		}
		return type.GetField(name, BindingFlags.Public | BindingFlags.Instance)
			?? type.GetField(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
	}

	/// <summary>
	/// Sets a string, int, float, bool or PlatformValues field from its cell(s); a bad value is
	/// skipped with a warning.
	/// </summary>
	private static void setField(object target, FieldInfo field, string value, string iTunesValue, string sheet)
	{
		Type type = field.FieldType;

		if (type == typeof(string))
		{
			field.SetValue(target, value);
		}
		else if (type == typeof(int))
		{
			int number;
			if (tryParseInt(value, out number)) field.SetValue(target, number);
			else Debug.LogWarning(sheet + ": '" + field.Name + "' is not a whole number: '" + value + "'");
		}
		else if (type == typeof(float))
		{
			float number;
			if (tryParseFloat(value, out number)) field.SetValue(target, number);
			else Debug.LogWarning(sheet + ": '" + field.Name + "' is not a number: '" + value + "'");
		}
		else if (type == typeof(bool))
		{
			bool flag;
			if (tryParseBool(value, out flag)) field.SetValue(target, flag);
			else Debug.LogWarning(sheet + ": '" + field.Name + "' is not true/false: '" + value + "'");
		}
		else if (type == typeof(LocalDataObject.PlatformValues))
		{
			LocalDataObject.PlatformValues values = field.GetValue(target) as LocalDataObject.PlatformValues ?? new LocalDataObject.PlatformValues();
			values.googlePlay = value;
			values.iTunes = iTunesValue ?? value;
			field.SetValue(target, values);
		}
		else
		{
			Debug.LogWarning(sheet + ": '" + field.Name + "' cannot be set from a sheet");
		}
	}

	private static bool tryParseInt(string value, out int result)
	{
		return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result);
	}

	private static bool tryParseFloat(string value, out float result)
	{
		return float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out result);
	}

	private static bool tryParseBool(string value, out bool result)
	{
		switch ((value ?? string.Empty).ToLowerInvariant())
		{
			case "true": case "1": case "yes":
				result = true;
				return true;
			case "false": case "0": case "no":
				result = false;
				return true;
			default:
				result = false;
				return false;
		}
	}
	#endregion
}
