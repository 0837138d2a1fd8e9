/*
 * Holds a current ENUM value with an optional extra message, and raises Changed with the new and
 * old values whenever Set, SetIf or SetNext actually changes it. Comparison operators and the
 * implicit conversion let the machine stand in for its value. The setters assert they run on the
 * main thread and update under a lock, invoking Changed inside that lock. Several queries treat
 * the value's name as text, such as prefix checks for grouping and for waiting states.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace BelsaVo
{
    public class StateMechine<ENUM>
    {
        private string extMessage;
        public event Action<ENUM, ENUM> Changed;

        object AsyncObject = new object();
        /// <summary>
        /// Uses object.Equals on the value, so boxed enum values of the same member compare equal.
        /// </summary>
        public static bool operator ==(StateMechine<ENUM> sm, ENUM txt)
        {
            return object.Equals(sm.Value, txt);
        }
        public static bool operator !=(StateMechine<ENUM> sm, ENUM txt)
        {
            return !object.Equals(sm.Value, txt);
        }
        public override bool Equals(object obj)
        {
            // Only an ENUM argument compares by value; any other argument falls back to reference
            // equality.
            if (!(obj is ENUM)) { return base.Equals(obj); }
            return this == (ENUM)obj;
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static implicit operator ENUM(StateMechine<ENUM> sm)
        {
            return sm.Value;
        }
        public ENUM Value { get; private set; }
        public string ExtMessage { get { return extMessage; } set { extMessage = value; } }
        public bool ShouldWait
        {
            get
            {
                if (Value == null) { return false; }
                // A name starting with 正在 marks a state the caller should wait on.
                return Value.ToString().StartsWith("正在");
            }
        }
        public bool Belonged(ENUM baseVal)
        {
            // Example: the value LoadingFile belongs to Loading because its name starts with that
            // name.
            return Value.ToString().StartsWith(baseVal.ToString());
        }

        public bool Is(ENUM val)
        {
            return this == val;
        }
        public void Set(ENUM value)
        { Set(value, null); }
        public void Set(ENUM value, string extMsg)
        {
            Gbl.Assert在主线程中运行();
            // Setting the current value changes nothing: no event is raised and ExtMessage keeps
            // its old value.
            if (this == value) { return; }

            ENUM xOldVal;
            lock (AsyncObject)
            {
                xOldVal = Value;
                Value = value;
                extMessage = extMsg;
                Gbl.Call(Changed, Value, xOldVal);
            }

        }
        public bool SetIf(ENUM oldVal, ENUM value)
        {
            return SetIf(oldVal, value, null);
        }
        public bool SetIf(ENUM oldVal, ENUM value, string extMsg)
        {
            Gbl.Assert在主线程中运行();
            // Already being at the target counts as success, even when oldVal differs.
            if (this == value) { return true; }
            lock (AsyncObject)
            {
                // Returns false without any change when the current value is not oldVal.
                if (this != oldVal) { return false; }
                Value = value;
                extMessage = extMsg;
                Gbl.Call(Changed, Value, oldVal);
            }

            return true;
        }

        public ENUM SetNext()
        {
            // Steps to the next underlying number, e.g. 2 becomes 3; the result need not be a
            // defined member of the enum.
            var v = Convert.ToInt32(Value);
            v++;
            var e = (ENUM)Enum.ToObject(typeof(ENUM), v);
            Set(e);
            return e;
        }

        public bool SetNextIf(ENUM oldVal)
        {
            if (this != oldVal) { return false; }
            SetNext();
            return true;
        }

        public bool Contained(string txt)
        {
            return Value.ToString().Contains(txt);
        }

        public override string ToString()
        {
            // Example: value Ready with message disk gives Ready(disk); a null message adds
            // nothing.
            return Value.ToString() + (extMessage == null ? null : "(" + extMessage + ")");
        }

    }
}
