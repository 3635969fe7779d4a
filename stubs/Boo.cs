// Stand-in for Boo's runtime (Boo.Lang, Boo.Lang.Runtime), which compiled UnityScript calls and
// NuGet does not serve: only what src/ uses.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Boo.Lang
{
	public class Hash : Hashtable
	{
	}

	public abstract class GenericGenerator<T> : IEnumerable<T>
	{
		public abstract IEnumerator<T> GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}

	public abstract class GenericGeneratorEnumerator<T> : IEnumerator<T>
	{
		protected int _state;

		protected T _current;

		public T Current => _current;

		object IEnumerator.Current => _current;

		public abstract bool MoveNext();

		public void Reset() => throw new NotSupportedException();

		public void Dispose()
		{
		}

		protected bool Yield(int state, T value)
		{
			_state = state;
			_current = value;
			return true;
		}

		protected bool YieldDefault(int state) => Yield(state, default);
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		static bool IsNumber(object o) =>
			o is IConvertible c && c.GetTypeCode() >= TypeCode.SByte && c.GetTypeCode() <= TypeCode.Decimal;

		public static bool EqualityOperator(object a, object b)
		{
			if (a == null || b == null)
				return a == b;
			return IsNumber(a) && IsNumber(b) ? Convert.ToDouble(a) == Convert.ToDouble(b) : a.Equals(b);
		}

		public static float UnboxSingle(object o) => Convert.ToSingle(o);

		public static object Coerce(object o, Type type) =>
			o == null || type.IsInstanceOfType(o) ? o : Convert.ChangeType(o, type);

		// C#'s own numeric promotion: int with int stays int, with a float a float, with a double a double.
		public static object InvokeBinaryOperator(string name, object a, object b) => name switch
		{
			"op_Multiply" => (dynamic)a * (dynamic)b,
			"op_Division" => (dynamic)a / (dynamic)b,
			_ => throw new NotSupportedException(name),
		};
	}
}
