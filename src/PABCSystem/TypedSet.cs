/// Классы и функции, которые подерживают интринсик-процедуры и автоматические преобразования типов.
namespace PABCSystem
{
    using System;
    using System.IO;
    using System.Collections;
    /// <summary>
    /// Класс множеств
    /// </summary>
  #region TypedSet
    public sealed class TypedSet: IEnumerable
    {
        /// <summary>
        /// Each element is stored as both key and value, so membership is a key lookup. The table
        /// keeps no order, and an element is held once.
        /// </summary>
        internal Hashtable ht;
        /// <summary>
        /// The lower and upper bounds are set only by the bounded constructors. Only when both are
        /// non-null do IsInDiapason and Clip() filter elements against them.
        /// </summary>
        internal object low_bound;
        internal object upper_bound;
        /// <summary>
        /// When positive, Clip() replaces every element by its string form cut to this many
        /// characters; zero leaves string clipping off.
        /// </summary>
        internal int len;
        public TypedSet() { ht = new Hashtable(); }
        public bool Contains(object elem)
        {
            // Enum values are looked up as they are, without going through convert_elem. A null
            // element throws here, because GetType is called on it.
            if (elem.GetType().IsEnum)
            {
                return ht[elem] != null;
            }
            else
            {
                elem = PABCSystem_implementation______.PABCSystem_implementation______.convert_elem(elem);
                bool b = ht.ContainsKey(elem);
                // A char that is not found is retried as a one-character string, so a set holding
                // "a" reports that it contains 'a'.
                if (!b && elem is char)
                    b = ht.ContainsKey(Convert.ToString(elem));
                return b;
            }
        }
        /// <summary>
        /// Compares elem against the bounds inclusively, after converting both bounds to elem's own
        /// numeric or char type. With bounds 1 and 10, an elem of 10 passes and 11 fails. A bound
        /// that does not fit that type makes Convert throw, e.g. 300 as a Byte.
        /// </summary>
        public bool IsInDiapason(object elem)
        {
            if (low_bound != null && upper_bound != null && elem is IComparable)
            {
                switch (Type.GetTypeCode(elem.GetType()))
                {
                    case TypeCode.Char:
                        {
                            if ((elem as IComparable).CompareTo(Convert.ToChar(low_bound)) >= 0 && (elem as IComparable).CompareTo(Convert.ToChar(upper_bound)) <= 0)
                                return true;
                            else
                                return false;
                        }
                    case TypeCode.Int32:
                        {
                            if (!(elem is Int32)) elem = Convert.ToInt32(elem);
                            if ((elem as IComparable).CompareTo(Convert.ToInt32(low_bound)) >= 0 && (elem as IComparable).CompareTo(Convert.ToInt32(upper_bound)) <= 0)
                                return true;
                            else
                                return false;
                        }
                    case TypeCode.Byte:
                        {
                            if ((elem as IComparable).CompareTo(Convert.ToByte(low_bound)) >= 0 && (elem as IComparable).CompareTo(Convert.ToByte(upper_bound)) <= 0)
                                return true;
                            else
                                return false;
                        }
                    case TypeCode.SByte:
                        {
                            if ((elem as IComparable).CompareTo(Convert.ToSByte(low_bound)) >= 0 && (elem as IComparable).CompareTo(Convert.ToSByte(upper_bound)) <= 0)
                                return true;
                            else
                                return false;
                        }
                    case TypeCode.Int16:
                        {
                            if ((elem as IComparable).CompareTo(Convert.ToInt16(low_bound)) >= 0 && (elem as IComparable).CompareTo(Convert.ToInt16(upper_bound)) <= 0)
                                return true;
                            else
                                return false;
                        }
                    case TypeCode.UInt16:
                        {
                            if ((elem as IComparable).CompareTo(Convert.ToUInt16(low_bound)) >= 0 && (elem as IComparable).CompareTo(Convert.ToUInt16(upper_bound)) <= 0)
                                return true;
                            else
                                return false;
                        }
                    case TypeCode.UInt32:
                        {
                            if ((elem as IComparable).CompareTo(Convert.ToUInt32(low_bound)) >= 0 && (elem as IComparable).CompareTo(Convert.ToUInt32(upper_bound)) <= 0)
                                return true;
                            else
                                return false;
                        }
                    case TypeCode.Int64:
                        {
                            if ((elem as IComparable).CompareTo(Convert.ToInt64(low_bound)) >= 0 && (elem as IComparable).CompareTo(Convert.ToInt64(upper_bound)) <= 0)
                                return true;
                            else
                                return false;
                        }
                    case TypeCode.UInt64:
                        {
                            if ((elem as IComparable).CompareTo(Convert.ToUInt64(low_bound)) >= 0 && (elem as IComparable).CompareTo(Convert.ToUInt64(upper_bound)) <= 0)
                                return true;
                            else
                                return false;
                        }
                    // Enums are compared by their Int32 value. Any other type not listed above,
                    // such as string, double or bool, is accepted without a bound check.
                    default:
                        {
                            if (elem.GetType().IsEnum)
                            {
                                if (Convert.ToInt32(elem).CompareTo(Convert.ToInt32(low_bound)) >= 0 && Convert.ToInt32(elem).CompareTo(Convert.ToInt32(upper_bound)) <= 0)
                                    return true;
                                else
                                    return false;
                            }
                            return true;
                        }

                }
            }
            // With a missing bound or a non-comparable element, every element is treated as in
            // range.
            return true;
        }

        public void IncludeElement(object elem)
        {
            Diapason di = new Diapason();
            // Null is ignored. The element is normalized before the bound test, and an
            // out-of-range element is dropped without any error.
            if (elem == null) return;
            elem = PABCSystem_implementation______.PABCSystem_implementation______.convert_elem(elem);
            if (!this.IsInDiapason(elem)) return;
            if (elem.GetType().IsEnum)
            {
                ht[elem] = elem;
                return;
            }
            if (!(elem is Diapason))
            {
                ht[elem] = elem;
                return;
            }
            di = (Diapason)elem;
            // A Diapason with no clow is an int range, and low to high inclusive are each added as
            // boxed ints. The members of a range are not bound-checked one by one; only Clip()
            // filters them later.
            if (di.clow == null)
            {
                for (int i = di.low; i <= di.high; i++)
                    ht[i] = i;
            }
            else
            {
                if (di.clow is char)
                {
                    char c1 = ((char)(di.chigh));
                    for (char c = ((char)(di.clow)); c <= c1; c++)
                        ht[c] = c;
                }
                else
                    if (di.clow is Boolean)
                    {
                        Boolean c1 = ((Boolean)(di.chigh));
                        Boolean c = ((Boolean)(di.clow));
                        // Walks the Boolean range: false..true adds false and then true,
                        // false..false adds only false, true..true adds only true, and true..false
                        // adds nothing.
                        if (!c || c1)
                            while (true)
                            {
                                ht[c] = c;
                                if (c || !c1) break;
                                c = !c;
                            }
                    }
                    else
                        if (di.clow.GetType().IsEnum)
                        {
                            // Every int between the two enum values is turned back into the enum
                            // type, so values without a name inside the range are added as well.
                            int c1 = ((int)(di.chigh));
                            for (int c = ((int)(di.clow)); c <= c1; c++)
                            {
                                object o = Enum.ToObject(di.clow.GetType(), c);
                                ht[o] = o;
                            }
                        }
            }
        }
        public TypedSet(int len) { ht = new Hashtable(); this.len = len; }
        public TypedSet(object low_bound, object upper_bound)
        {
            ht = new Hashtable();
            this.low_bound = low_bound;
            this.upper_bound = upper_bound;

        }
        
        /// <summary>
        /// Reads exactly 32 bytes, 256 bits, most significant bit first. Byte i bit 7 is element
        /// i*8 and bit 0 is i*8+7, so vals[0]=0x81 gives {0,7}. A shorter array throws
        /// IndexOutOfRangeException, and bytes past 32 are ignored.
        /// </summary>
        public TypedSet(byte [] vals)
        {
            ht = new Hashtable(); 
            for (int i = 0; i < 32; i++)
            {
              if ((vals[i] & 0x80) == 0x80) ht.Add(i*8,i*8);
              if ((vals[i] & 0x40) == 0x40) ht.Add(i*8 + 1,i*8+1);
              if ((vals[i] & 0x20) == 0x20) ht.Add(i*8 + 2,i*8+2);
              if ((vals[i] & 0x10) == 0x10) ht.Add(i*8 + 3,i*8+3);
              if ((vals[i] & 0x08) == 0x08) ht.Add(i*8 + 4,i*8+4);
              if ((vals[i] & 0x04) == 0x04) ht.Add(i*8 + 5,i*8+5);
              if ((vals[i] & 0x02) == 0x02) ht.Add(i*8 + 6,i*8+6);
              if ((vals[i] & 0x01) == 0x01) ht.Add(i*8 + 7,i*8+7);
            }
        }

        /// <summary>
        /// Replaces every key by its string form cut to at most len characters; shorter strings are
        /// kept whole, and strings that become equal are kept once.
        /// </summary>
        public void Clip(int len)
        {
            // Builds a new table because changing ht while enumerating its Keys would throw;
            // non-string elements become strings, so 123 with len 2 becomes "12".
            Hashtable new_ht = new Hashtable();
            foreach (object o in ht.Keys)
            {
                string s = Convert.ToString(o);
                if (s.Length > len)
                {
                    string ss = s.Substring(0, len);
                    new_ht[ss] = ss;
                }
                else
                    new_ht[s] = s;
            }
            ht = new_ht;
        }
        

        /// <summary>
        /// When len is positive, Clip() does string clipping. Otherwise it keeps only the elements
        /// within the bounds. A bounded set also re-normalizes them through convert_elem.
        /// </summary>
        public void Clip()
        {
            if (len > 0)
                Clip(len);
            else
            {
                Hashtable new_ht = new Hashtable();
                foreach (object o in ht.Keys)
                    if (IsInDiapason(o))
                        if (low_bound != null)
                        {
                            object o1 = PABCSystem_implementation______.PABCSystem_implementation______.convert_elem(o);
                            new_ht.Add(o1, o1);
                        }
                        else
                            new_ht.Add(o, o);
                ht = new_ht;
            }
        }

        [System.Diagnostics.DebuggerStepThrough]
        public void AssignSetFrom(TypedSet s)
        {
            // Hashtable.Clone is shallow, so the keys themselves are shared with s. The following
            // Clip applies this set's own len and bounds, so copying into a bounded set drops
            // out-of-range members.
            ht = s.ht.Clone() as Hashtable;
            Clip();
        }
        public TypedSet(TypedSet initValue)
        {
            ht = new Hashtable(); 
            // len is copied only after AssignSetFrom, so the Clip inside it runs with len 0 and
            // the copy's strings are not shortened.
            AssignSetFrom(initValue);
            len = initValue.len;
        }
        public TypedSet(object low_bound, object upper_bound, TypedSet initValue)
        {
            // The bounds are set before AssignSetFrom, so the copied members are filtered by them;
            // len stays 0.
            ht = new Hashtable();
            this.low_bound = low_bound;
            this.upper_bound = upper_bound;
            AssignSetFrom(initValue);
        }

        public IEnumerator GetEnumerator()
        {
            // Enumerates the keys in hash-table order, which is unrelated to insertion or value
            // order; ToString sorts for display itself.
            return ht.Keys.GetEnumerator();
        }

        public override string ToString()
        {
            bool exception_on = true;
            string s = "";
            IEnumerator enm = this.GetEnumerator();
            ArrayList al = new ArrayList();
            Type t = null;
            var null_present = false;
            if (enm.MoveNext())
            {
                // Non-comparable elements are formatted straight away in enumeration order.
                // Despite its name, null_present records only that s already holds text, so later
                // items need a leading comma.
                if (!(enm.Current is IComparable))
                {
                    s += "" + PABCSystem_implementation______.PABCSystem_implementation______.FormatStr(enm.Current) + "";
                    null_present = true;
                }
                else
                {
                    al.Add(enm.Current);
                    t = enm.Current.GetType();
                }
            }
            while (enm.MoveNext())
            {
                if (!(enm.Current is IComparable))
                {
                    s += (null_present ? "," : "") + PABCSystem_implementation______.PABCSystem_implementation______.FormatStr(enm.Current);
                    null_present = true;
                }
                else if (t != null && exception_on && t != enm.Current.GetType())
                {
                    s += (null_present ? "," : "") + PABCSystem_implementation______.PABCSystem_implementation______.FormatStr(enm.Current);
                    null_present = true;
                }
                else
                {
                    t = enm.Current.GetType();
                    al.Add(enm.Current);
                }
            }
            if (al.Count > 0)
            {
                // The collected elements are sorted and appended last, so {3,1,2} prints as
                // [1,2,3]. StartIndex avoids a leading comma when nothing was printed before.
                al.Sort();
                int StartIndex = 1;
                if (!null_present)
                    s += "" + PABCSystem_implementation______.PABCSystem_implementation______.FormatStr(al[0]) + "";
                else
                    StartIndex = 0;
                for (int i = StartIndex; i <= al.Count - 1; i++)
                    s += "," + PABCSystem_implementation______.PABCSystem_implementation______.FormatStr(al[i]);
            }
            s = "[" + s + "]";
            return s;
        }
    #endregion
    }

	/// <summary>
	/// Класс бинарных файлов
	/// </summary>
	public class AbstractBinaryFile
	{
		/// <summary>
		/// Holds the file description, its stream and the reader and writer over it; nothing here
		/// opens or closes them.
		/// </summary>
		internal System.IO.FileInfo fi;
		internal System.IO.FileStream fs;
		internal BinaryReader br;
		internal BinaryWriter bw;
		public AbstractBinaryFile()
		{
		}
	}

	public sealed class TypedFile : AbstractBinaryFile
	{
		internal long ElementSize;
		internal int offset;
		internal int[] offsets;

		public Type ElementType;
		public TypedFile(Type ElementType)
		{
			// Типизированный файл
			this.ElementType = ElementType;
			// ElementSize is the run-time size of one element of ElementType.
			ElementSize = PABCSystem.RunTimeSizeOf(ElementType);
		}

		public TypedFile(Type ElementType, int offs, params int[] offsets)
		{
			// Типизированный файл
			this.ElementType = ElementType;
			ElementSize = PABCSystem.RunTimeSizeOf(ElementType);
			this.offsets = offsets;
			// A non-zero offs is added to each element's size and kept in offset: an 8-byte type
			// with offs 4 gives ElementSize 12 and offset 4. offsets is stored whatever offs is.
			if (offs != 0)
			{
				ElementSize += offs;
				offset = offs;
			}
		}

		/// <summary>
		/// Leaves ElementType null and ElementSize 0.
		/// </summary>
		protected internal TypedFile() { }

		public override string ToString()
		{
			string res = "";
			// Describes the file by its element type in the form "file of {0}".
			res = PABCSystem.Format("file of {0}",ElementType);
			return res;
		}
	}

	public sealed class BinaryFile : AbstractBinaryFile
	{
		public BinaryFile() { }
		public override string ToString()
		{
			string res = "";
			res = "file";
			return res;
		}
	}
}
