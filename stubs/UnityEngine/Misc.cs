// Stand-in for the Unity engine: Debug (console output), JsonUtility, script attributes and engine exceptions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public enum LogType
	{
		Error = 0,
		Assert = 1,
		Warning = 2,
		Log = 3,
		Exception = 4
	}

	/// <summary>Where every Debug line goes: the console (unless Host.logToConsole is false) and Host.logLines.</summary>
	internal static class CoreLog
	{
		const int MaxLines = 100000;

		internal static void Write(LogType type, string message, string stackTrace)
		{
			string prefix;
			switch (type)
			{
				case LogType.Warning: prefix = "[warning] "; break;
				case LogType.Error: prefix = "[error] "; break;
				case LogType.Assert: prefix = "[assert] "; break;
				case LogType.Exception: prefix = "[exception] "; break;
				default: prefix = ""; break;
			}
			string line = prefix + message;
			Record(line);
			if (type == LogType.Error || type == LogType.Exception || type == LogType.Assert)
			{
				lock (Host.errors) Host.errors.Add(line);
			}
			if (Host.logToConsole) Console.Out.WriteLine(line);
			Application.RaiseLog(message, stackTrace ?? "", type);
		}

		internal static void Plain(string line)
		{
			Record(line);
			if (Host.logToConsole) Console.Out.WriteLine(line);
			Application.RaiseLog(line, "", LogType.Log);
		}

		static void Record(string line)
		{
			List<string> lines = Host.logLines;
			lock (lines)
			{
				if (lines.Count >= MaxLines) lines.RemoveRange(0, MaxLines / 10);
				lines.Add(line);
			}
		}

		internal static string Text(object message)
		{
			if (message == null) return "Null";
			return message.ToString();
		}
	}

	public static class Debug
	{
		public static bool isDebugBuild { get { return true; } }
		public static bool developerConsoleVisible { get; set; }

		public static void Log(object message) { CoreLog.Write(LogType.Log, CoreLog.Text(message), null); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogFormat(string format, params object[] args) { Log(string.Format(CultureInfo.InvariantCulture, format, args)); }
		public static void LogFormat(Object context, string format, params object[] args) { LogFormat(format, args); }

		public static void LogWarning(object message) { CoreLog.Write(LogType.Warning, CoreLog.Text(message), null); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(CultureInfo.InvariantCulture, format, args)); }
		public static void LogWarningFormat(Object context, string format, params object[] args) { LogWarningFormat(format, args); }

		public static void LogError(object message) { CoreLog.Write(LogType.Error, CoreLog.Text(message), null); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(CultureInfo.InvariantCulture, format, args)); }
		public static void LogErrorFormat(Object context, string format, params object[] args) { LogErrorFormat(format, args); }

		public static void LogException(Exception exception)
		{
			if (exception == null) { LogError("LogException: null exception"); return; }
			CoreLog.Write(LogType.Exception, exception.ToString(), exception.StackTrace);
		}

		public static void LogException(Exception exception, Object context) { LogException(exception); }

		public static void LogAssertion(object message) { CoreLog.Write(LogType.Assert, CoreLog.Text(message), null); }

		public static void Assert(bool condition) { if (!condition) LogAssertion("Assertion failed"); }
		public static void Assert(bool condition, object message) { if (!condition) LogAssertion(message); }
		public static void Assert(bool condition, string message) { if (!condition) LogAssertion(message); }
		public static void Assert(bool condition, object message, Object context) { if (!condition) LogAssertion(message); }

		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest) { }
		public static void Break() { }
		public static void ClearDeveloperConsole() { }
	}

	public class UnityException : Exception
	{
		public UnityException() { }
		public UnityException(string message) : base(message) { }
		public UnityException(string message, Exception innerException) : base(message, innerException) { }
	}

	public class MissingReferenceException : Exception
	{
		public MissingReferenceException() { }
		public MissingReferenceException(string message) : base(message) { }
	}

	public class MissingComponentException : Exception
	{
		public MissingComponentException() { }
		public MissingComponentException(string message) : base(message) { }
	}

	public class UnassignedReferenceException : Exception
	{
		public UnassignedReferenceException() { }
		public UnassignedReferenceException(string message) : base(message) { }
	}

	// ---------------------------------------------------------------- attributes (markers; RequireComponent is honoured by AddComponent)

	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = true)]
	public abstract class PropertyAttribute : Attribute
	{
		public int order { get; set; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = true)]
	public class HeaderAttribute : PropertyAttribute
	{
		public readonly string header;
		public HeaderAttribute(string header) { this.header = header; }
	}

	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public class TooltipAttribute : PropertyAttribute
	{
		public readonly string tooltip;
		public TooltipAttribute(string tooltip) { this.tooltip = tooltip; }
	}

	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public sealed class RangeAttribute : PropertyAttribute
	{
		public readonly float min;
		public readonly float max;
		public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
	}

	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public sealed class MinAttribute : PropertyAttribute
	{
		public readonly float min;
		public MinAttribute(float min) { this.min = min; }
	}

	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = true)]
	public class SpaceAttribute : PropertyAttribute
	{
		public readonly float height;
		public SpaceAttribute() { height = 8f; }
		public SpaceAttribute(float height) { this.height = height; }
	}

	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public sealed class MultilineAttribute : PropertyAttribute
	{
		public readonly int lines;
		public MultilineAttribute() { lines = 3; }
		public MultilineAttribute(int lines) { this.lines = lines; }
	}

	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public sealed class TextAreaAttribute : PropertyAttribute
	{
		public readonly int minLines;
		public readonly int maxLines;
		public TextAreaAttribute() { minLines = 3; maxLines = 3; }
		public TextAreaAttribute(int minLines, int maxLines) { this.minLines = minLines; this.maxLines = maxLines; }
	}

	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public sealed class DelayedAttribute : PropertyAttribute { }

	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public sealed class ColorUsageAttribute : PropertyAttribute
	{
		public readonly bool showAlpha;
		public readonly bool hdr;
		public ColorUsageAttribute(bool showAlpha) { this.showAlpha = showAlpha; }
		public ColorUsageAttribute(bool showAlpha, bool hdr) { this.showAlpha = showAlpha; this.hdr = hdr; }
	}

	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = true)]
	public sealed class ContextMenuItemAttribute : PropertyAttribute
	{
		public readonly string name;
		public readonly string function;
		public ContextMenuItemAttribute(string name, string function) { this.name = name; this.function = function; }
	}

	[AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public Type m_Type1;
		public Type m_Type2;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; m_Type2 = requiredComponent3; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteAlways : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class DisallowMultipleComponent : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class SelectionBaseAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public string componentMenu { get; private set; }
		public int componentOrder { get; private set; }
		public AddComponentMenu(string menuName) { componentMenu = menuName; }
		public AddComponentMenu(string menuName, int order) { componentMenu = menuName; componentOrder = order; }
	}

	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public sealed class ContextMenu : Attribute
	{
		public readonly string menuItem;
		public readonly bool validate;
		public readonly int priority;
		public ContextMenu(string itemName) { menuItem = itemName; }
		public ContextMenu(string itemName, bool isValidateFunction) { menuItem = itemName; validate = isValidateFunction; }
		public ContextMenu(string itemName, bool isValidateFunction, int priority) { menuItem = itemName; validate = isValidateFunction; this.priority = priority; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class HelpURLAttribute : Attribute
	{
		public readonly string URL;
		public HelpURLAttribute(string url) { URL = url; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class DefaultExecutionOrder : Attribute
	{
		public int order { get; private set; }
		public DefaultExecutionOrder(int order) { this.order = order; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class CreateAssetMenuAttribute : Attribute
	{
		public string menuName { get; set; }
		public string fileName { get; set; }
		public int order { get; set; }
	}

	public enum RuntimeInitializeLoadType
	{
		AfterSceneLoad = 0,
		BeforeSceneLoad = 1
	}

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class RuntimeInitializeOnLoadMethodAttribute : Attribute
	{
		public RuntimeInitializeLoadType loadType { get; set; }
		public RuntimeInitializeOnLoadMethodAttribute() { }
		public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType loadType) { this.loadType = loadType; }
	}

	// ---------------------------------------------------------------- JsonUtility

	/// <summary>Unity's JSON: the public and [SerializeField] fields (not [NonSerialized], not readonly) of
	/// primitives, strings, enums (as numbers), structs, arrays, List&lt;T&gt; and [Serializable] classes.
	/// Unity object references are written as {"instanceID":n} and not read back.</summary>
	public static class JsonUtility
	{
		const int MaxDepth = 10;
		const BindingFlags DeclaredFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

		static FieldInfo[] SerializedFields(Type type)
		{
			FieldInfo[] result;
			lock (s_Fields)
			{
				if (s_Fields.TryGetValue(type, out result)) return result;
			}
			List<Type> chain = new List<Type>();
			for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType)
				&& t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
				chain.Insert(0, t);
			List<FieldInfo> list = new List<FieldInfo>();
			foreach (Type t in chain)
			{
				foreach (FieldInfo f in t.GetFields(DeclaredFields))
				{
					if (f.IsLiteral || f.IsInitOnly || f.IsNotSerialized) continue;
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
					if (!IsSerializableType(f.FieldType)) continue;
					list.Add(f);
				}
			}
			result = list.ToArray();
			lock (s_Fields) s_Fields[type] = result;
			return result;
		}

		static bool IsSerializableType(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)) return true;
			if (typeof(Object).IsAssignableFrom(t)) return true;
			if (typeof(Delegate).IsAssignableFrom(t)) return false;
			if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0]);
			if (t.IsValueType) return !t.IsGenericType || t.IsDefined(typeof(SerializableAttribute), false);
			if (t.IsAbstract || t.IsInterface) return false;
			if (t.Assembly == typeof(object).Assembly) return false;
			return t.IsDefined(typeof(SerializableAttribute), false);
		}

		public static string ToJson(object obj) { return ToJson(obj, false); }

		public static string ToJson(object obj, bool prettyPrint)
		{
			if (obj == null) return "";
			Type t = obj.GetType();
			if (t.IsPrimitive || obj is string || t.IsArray || t.IsEnum) return "{}";
			StringBuilder sb = new StringBuilder();
			WriteObject(sb, obj, t, prettyPrint, 0);
			return sb.ToString();
		}

		static void NewLine(StringBuilder sb, bool pretty, int indent)
		{
			if (!pretty) return;
			sb.Append('\n');
			sb.Append(' ', indent * 4);
		}

		static void WriteObject(StringBuilder sb, object obj, Type t, bool pretty, int depth)
		{
			sb.Append('{');
			bool first = true;
			foreach (FieldInfo f in SerializedFields(t))
			{
				if (!first) sb.Append(',');
				first = false;
				NewLine(sb, pretty, depth + 1);
				WriteString(sb, f.Name);
				sb.Append(pretty ? ": " : ":");
				WriteValue(sb, f.GetValue(obj), f.FieldType, pretty, depth + 1);
			}
			if (!first) NewLine(sb, pretty, depth);
			sb.Append('}');
		}

		static void WriteValue(StringBuilder sb, object value, Type declared, bool pretty, int depth)
		{
			if (typeof(Object).IsAssignableFrom(declared))
			{
				Object o = value as Object;
				sb.Append("{\"instanceID\":").Append(Object.IsNullOrDestroyed(o) ? 0 : o.GetInstanceID()).Append('}');
				return;
			}
			if (declared == typeof(string)) { WriteString(sb, (string)value ?? ""); return; }
			if (declared == typeof(bool)) { sb.Append((bool)value ? "true" : "false"); return; }
			if (declared == typeof(char)) { sb.Append((int)(char)value); return; }
			if (declared.IsEnum)
			{
				sb.Append(Convert.ToInt64(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
				return;
			}
			if (declared == typeof(float)) { WriteNumber(sb, (float)value); return; }
			if (declared == typeof(double)) { WriteNumber(sb, (double)value); return; }
			if (declared.IsPrimitive || declared == typeof(decimal))
			{
				sb.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
				return;
			}
			if (declared.IsArray || (declared.IsGenericType && declared.GetGenericTypeDefinition() == typeof(List<>)))
			{
				Type et = declared.IsArray ? declared.GetElementType() : declared.GetGenericArguments()[0];
				sb.Append('[');
				bool first = true;
				if (value != null && depth < MaxDepth)
				{
					foreach (object item in (IEnumerable)value)
					{
						if (!first) sb.Append(',');
						first = false;
						NewLine(sb, pretty, depth + 1);
						WriteValue(sb, item, et, pretty, depth + 1);
					}
				}
				if (!first) NewLine(sb, pretty, depth);
				sb.Append(']');
				return;
			}
			if (depth >= MaxDepth) { sb.Append("{}"); return; }
			if (value == null) value = CreateInstance(declared);
			if (value == null) { sb.Append("{}"); return; }
			WriteObject(sb, value, value.GetType(), pretty, depth);
		}

		static void WriteNumber(StringBuilder sb, double d)
		{
			if (double.IsNaN(d)) { sb.Append("NaN"); return; }
			if (double.IsPositiveInfinity(d)) { sb.Append("Infinity"); return; }
			if (double.IsNegativeInfinity(d)) { sb.Append("-Infinity"); return; }
			sb.Append(d.ToString("R", CultureInfo.InvariantCulture));
		}

		static void WriteNumber(StringBuilder sb, float f)
		{
			if (float.IsNaN(f) || float.IsInfinity(f)) { WriteNumber(sb, (double)f); return; }
			sb.Append(f.ToString("R", CultureInfo.InvariantCulture));
		}

		static void WriteString(StringBuilder sb, string s)
		{
			sb.Append('"');
			foreach (char c in s)
			{
				switch (c)
				{
					case '"': sb.Append("\\\""); break;
					case '\\': sb.Append("\\\\"); break;
					case '\n': sb.Append("\\n"); break;
					case '\r': sb.Append("\\r"); break;
					case '\t': sb.Append("\\t"); break;
					case '\b': sb.Append("\\b"); break;
					case '\f': sb.Append("\\f"); break;
					default:
						if (c < 0x20) sb.Append("\\u").Append(((int)c).ToString("x4"));
						else sb.Append(c);
						break;
				}
			}
			sb.Append('"');
		}

		static object CreateInstance(Type t)
		{
			if (t.IsValueType) return Activator.CreateInstance(t);
			try { return Activator.CreateInstance(t, true); }
			catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
		}

		static JsonDocument Parse(string json)
		{
			return JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip });
		}

		public static T FromJson<T>(string json)
		{
			return (T)FromJson(json, typeof(T));
		}

		public static object FromJson(string json, Type type)
		{
			if (type == null) throw new ArgumentNullException("type");
			if (string.IsNullOrEmpty(json)) return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (typeof(Object).IsAssignableFrom(type))
				throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
			object obj = CreateInstance(type);
			using (JsonDocument doc = Parse(json))
			{
				if (doc.RootElement.ValueKind != JsonValueKind.Object)
					throw new ArgumentException("JSON must represent an object type.");
				obj = ReadObjectInto(doc.RootElement, obj, type, 0);
			}
			return obj;
		}

		public static void FromJsonOverwrite(string json, object objectToOverwrite)
		{
			if (string.IsNullOrEmpty(json)) return;
			if (objectToOverwrite == null) throw new ArgumentNullException("objectToOverwrite");
			Type t = objectToOverwrite.GetType();
			if (t.IsValueType) throw new ArgumentException("Cannot overwrite a boxed struct; use FromJson.");
			using (JsonDocument doc = Parse(json))
			{
				if (doc.RootElement.ValueKind != JsonValueKind.Object)
					throw new ArgumentException("JSON must represent an object type.");
				ReadObjectInto(doc.RootElement, objectToOverwrite, t, 0);
			}
		}

		// Returns obj (the box, for structs).
		static object ReadObjectInto(JsonElement e, object obj, Type t, int depth)
		{
			foreach (FieldInfo f in SerializedFields(t))
			{
				JsonElement v;
				if (!e.TryGetProperty(f.Name, out v)) continue;
				if (typeof(Object).IsAssignableFrom(f.FieldType)) continue;
				object existing = f.GetValue(obj);
				bool ok;
				object value = ReadValue(v, f.FieldType, existing, depth + 1, out ok);
				if (ok) f.SetValue(obj, value);
			}
			return obj;
		}

		static object ReadValue(JsonElement v, Type t, object existing, int depth, out bool ok)
		{
			ok = true;
			try
			{
				if (t == typeof(string))
				{
					if (v.ValueKind == JsonValueKind.String) return v.GetString();
					if (v.ValueKind == JsonValueKind.Null) return null;
					return v.GetRawText();
				}
				if (t == typeof(bool))
				{
					if (v.ValueKind == JsonValueKind.True) return true;
					if (v.ValueKind == JsonValueKind.False) return false;
					if (v.ValueKind == JsonValueKind.Number) return v.GetDouble() != 0;
					ok = false;
					return null;
				}
				if (t.IsEnum)
				{
					if (v.ValueKind == JsonValueKind.Number) return Enum.ToObject(t, v.GetInt64());
					if (v.ValueKind == JsonValueKind.String) return Enum.Parse(t, v.GetString(), true);
					ok = false;
					return null;
				}
				if (t == typeof(char))
				{
					if (v.ValueKind == JsonValueKind.Number) return (char)v.GetInt32();
					if (v.ValueKind == JsonValueKind.String) { string s = v.GetString(); return s.Length > 0 ? s[0] : '\0'; }
					ok = false;
					return null;
				}
				if (t.IsPrimitive || t == typeof(decimal))
				{
					double d;
					if (v.ValueKind == JsonValueKind.Number) d = v.GetDouble();
					else if (v.ValueKind == JsonValueKind.String)
					{
						string s = v.GetString();
						if (s == "NaN") d = double.NaN;
						else if (s == "Infinity") d = double.PositiveInfinity;
						else if (s == "-Infinity") d = double.NegativeInfinity;
						else d = double.Parse(s, CultureInfo.InvariantCulture);
					}
					else { ok = false; return null; }
					if (t == typeof(float)) return (float)d;
					if (t == typeof(double)) return d;
					if (t == typeof(long) && v.ValueKind == JsonValueKind.Number) { long l; if (v.TryGetInt64(out l)) return l; }
					if (t == typeof(ulong) && v.ValueKind == JsonValueKind.Number) { ulong u; if (v.TryGetUInt64(out u)) return u; }
					return Convert.ChangeType(Math.Round(d), t, CultureInfo.InvariantCulture);
				}
				if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
				{
					if (v.ValueKind != JsonValueKind.Array) { ok = false; return null; }
					Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
					List<object> items = new List<object>();
					foreach (JsonElement item in v.EnumerateArray())
					{
						bool itemOk;
						object iv = ReadValue(item, et, null, depth + 1, out itemOk);
						items.Add(itemOk ? iv : (et.IsValueType ? Activator.CreateInstance(et) : null));
					}
					if (t.IsArray)
					{
						Array a = Array.CreateInstance(et, items.Count);
						for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
						return a;
					}
					IList list = (IList)Activator.CreateInstance(t);
					foreach (object item in items) list.Add(item);
					return list;
				}
				if (v.ValueKind != JsonValueKind.Object || depth >= MaxDepth) { ok = false; return null; }
				object target = existing ?? CreateInstance(t);
				if (target == null) { ok = false; return null; }
				if (t.IsValueType) target = RuntimeHelpers.GetObjectValue(target);
				return ReadObjectInto(v, target, target.GetType(), depth);
			}
			catch (Exception)
			{
				ok = false;
				return null;
			}
		}
	}
}

namespace UnityEngine.Serialization
{
	[AttributeUsage(AttributeTargets.Field, Inherited = false, AllowMultiple = true)]
	public class FormerlySerializedAsAttribute : Attribute
	{
		public string oldName { get; private set; }
		public FormerlySerializedAsAttribute(string oldName) { this.oldName = oldName; }
	}
}
