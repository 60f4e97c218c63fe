// Stand-in for CSLA .NET, which no package registry here serves: the base classes, lists, SmartDate,
// SafeDataReader and validation rules that src/ calls, in CSLA's namespaces, written from their callers.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using Csla.Validation;

namespace Csla
{
    /// <summary>
    /// Which kind of member <see cref="Utilities.CallByName"/> calls.
    /// </summary>
    public enum CallType
    {
        Get
    }

    public static class Utilities
    {
        /// <summary>
        /// Gets the value of the named property of the target.
        /// </summary>
        public static object CallByName(object target, string methodName, CallType callType)
        {
            return target.GetType().GetProperty(methodName).GetValue(target, null);
        }
    }

    /// <summary>
    /// Tells whether an item, or the value of its filtered property, passes the filter.
    /// </summary>
    public delegate bool FilterProvider(object item, object filter);

    [Serializable()]
    public abstract class ReadOnlyBase<T>
    {
        protected abstract object GetIdValue();
    }

    /// <summary>
    /// A list that refuses new items while <see cref="IsReadOnly"/> is true.
    /// </summary>
    [Serializable()]
    public abstract class ReadOnlyListBase<T, C> : Collection<C>
    {
        private bool isReadOnly = true;

        protected bool IsReadOnly
        {
            get { return isReadOnly; }
            set { isReadOnly = value; }
        }

        protected override void InsertItem(int index, C item)
        {
            if (IsReadOnly)
                throw new NotSupportedException("The list is read only.");
            base.InsertItem(index, item);
        }
    }

    [Serializable()]
    public abstract class BusinessBase<T> : Core.BusinessBase where T : BusinessBase<T>
    {
    }

    /// <summary>
    /// A copy of a list, sorted by one of its items' properties.
    /// </summary>
    public class SortedBindingList<T> : List<T>
    {
        public SortedBindingList(IList<T> list) : base(list) { }

        public void ApplySort(string propertyName, ListSortDirection direction)
        {
            List<T> sorted = direction == ListSortDirection.Ascending
                ? this.OrderBy(item => Utilities.CallByName(item, propertyName, CallType.Get), Comparer<object>.Default).ToList()
                : this.OrderByDescending(item => Utilities.CallByName(item, propertyName, CallType.Get), Comparer<object>.Default).ToList();
            Clear();
            AddRange(sorted);
        }
    }

    /// <summary>
    /// The items of a list whose named property passes the filter provider.
    /// </summary>
    public class FilteredBindingList<T> : List<T>
    {
        private readonly IList<T> source;
        private readonly FilterProvider provider;

        public FilteredBindingList(IList<T> list, FilterProvider filterProvider) : base(list)
        {
            source = list;
            provider = filterProvider;
        }

        public void ApplyFilter(string propertyName, object filter)
        {
            List<T> filtered = source.Where(item => provider(Utilities.CallByName(item, propertyName, CallType.Get), filter)).ToList();
            Clear();
            AddRange(filtered);
        }
    }

    /// <summary>
    /// A date that may be empty, read and written as text in its <see cref="FormatString"/>.
    /// </summary>
    [Serializable()]
    public struct SmartDate
    {
        private DateTime date;
        private string formatString;

        public string FormatString
        {
            get { return formatString ?? "d"; }
            set { formatString = value; }
        }

        public string Text
        {
            get { return date == DateTime.MinValue ? string.Empty : date.ToString(FormatString); }
            set { date = string.IsNullOrEmpty(value) ? DateTime.MinValue : DateTime.Parse(value); }
        }

        public static bool operator ==(SmartDate date, string text)
        {
            return date.Text == text;
        }

        public static bool operator !=(SmartDate date, string text)
        {
            return date.Text != text;
        }
    }
}

namespace Csla.Core
{
    /// <summary>
    /// The non-generic part of <see cref="Csla.BusinessBase{T}"/>: dirty and new flags, validation
    /// and property change notification.
    /// </summary>
    [Serializable()]
    public abstract class BusinessBase : INotifyPropertyChanged
    {
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        private readonly ValidationRules validationRules;
        private bool isNew;
        private bool isDirty;

        protected BusinessBase()
        {
            validationRules = new ValidationRules(this);
            AddBusinessRules();
        }

        protected ValidationRules ValidationRules
        {
            get { return validationRules; }
        }

        public bool IsNew
        {
            get { return isNew; }
        }

        public bool IsDirty
        {
            get { return isDirty; }
        }

        public bool IsValid
        {
            get { return validationRules.IsValid; }
        }

        protected virtual void AddBusinessRules() { }

        protected abstract object GetIdValue();

        /// <summary>
        /// Marks the object dirty, checks the property's rules and raises <see cref="PropertyChanged"/>.
        /// </summary>
        protected void PropertyHasChanged(string propertyName)
        {
            isDirty = true;
            validationRules.CheckRules(propertyName);
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void MarkNew()
        {
            isNew = true;
            isDirty = true;
        }

        protected void MarkOld()
        {
            isNew = false;
            isDirty = false;
        }
    }
}

namespace Csla.Data
{
    /// <summary>
    /// Wraps a data reader so that a NULL reads as "" or 0; columns are found by name without regard to case.
    /// </summary>
    public class SafeDataReader : IDisposable
    {
        private readonly IDataReader dataReader;

        public SafeDataReader(IDataReader dataReader)
        {
            this.dataReader = dataReader;
        }

        public bool Read() { return dataReader.Read(); }
        public bool IsDBNull(int i) { return dataReader.IsDBNull(i); }
        public object GetValue(int i) { return dataReader.GetValue(i); }
        public double GetDouble(int i) { return IsDBNull(i) ? 0 : dataReader.GetDouble(i); }
        public string GetString(int i) { return IsDBNull(i) ? string.Empty : dataReader.GetString(i); }
        public string GetString(string name) { return GetString(GetOrdinal(name)); }
        public int GetInt32(int i) { return IsDBNull(i) ? 0 : dataReader.GetInt32(i); }
        public int GetInt32(string name) { return GetInt32(GetOrdinal(name)); }
        public void Dispose() { dataReader.Dispose(); }

        public int GetOrdinal(string name)
        {
            for (int i = 0; i < dataReader.FieldCount; i++)
            {
                if (string.Equals(dataReader.GetName(i), name, StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            throw new IndexOutOfRangeException(name);
        }
    }
}

namespace Csla.Validation
{
    public delegate bool RuleHandler(object target, RuleArgs e);

    /// <summary>
    /// The property a rule checks, and the description of the rule when it is broken.
    /// </summary>
    public class RuleArgs
    {
        private readonly string propertyName;
        private string description = string.Empty;

        public RuleArgs(string propertyName)
        {
            this.propertyName = propertyName;
        }

        public string PropertyName
        {
            get { return propertyName; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }
    }

    public static class CommonRules
    {
        public class MaxLengthRuleArgs : RuleArgs
        {
            private readonly int maxLength;

            public MaxLengthRuleArgs(string propertyName, int maxLength) : base(propertyName)
            {
                this.maxLength = maxLength;
            }

            public int MaxLength
            {
                get { return maxLength; }
            }
        }

        public static bool StringRequired(object target, RuleArgs e)
        {
            if (string.IsNullOrEmpty((string)Utilities.CallByName(target, e.PropertyName, CallType.Get)))
            {
                e.Description = e.PropertyName + " required";
                return false;
            }
            return true;
        }

        public static bool StringMaxLength(object target, RuleArgs e)
        {
            int max = ((MaxLengthRuleArgs)e).MaxLength;
            string value = (string)Utilities.CallByName(target, e.PropertyName, CallType.Get);
            if (value != null && value.Length > max)
            {
                e.Description = e.PropertyName + " can not exceed " + max + " characters";
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// The rules of a business object, and which of them are broken.
    /// </summary>
    [Serializable()]
    public class ValidationRules
    {
        private readonly object target;
        private readonly List<KeyValuePair<RuleHandler, RuleArgs>> rules = new List<KeyValuePair<RuleHandler, RuleArgs>>();
        private readonly List<RuleArgs> brokenRules = new List<RuleArgs>();

        internal ValidationRules(object target)
        {
            this.target = target;
        }

        public void AddRule(RuleHandler handler, string propertyName)
        {
            AddRule(handler, new RuleArgs(propertyName));
        }

        public void AddRule(RuleHandler handler, RuleArgs args)
        {
            rules.Add(new KeyValuePair<RuleHandler, RuleArgs>(handler, args));
        }

        /// <summary>
        /// Checks every rule, or those of one property.
        /// </summary>
        public void CheckRules(string propertyName = null)
        {
            foreach (KeyValuePair<RuleHandler, RuleArgs> rule in rules)
            {
                if (propertyName != null && rule.Value.PropertyName != propertyName)
                    continue;
                brokenRules.Remove(rule.Value);
                if (!rule.Key(target, rule.Value))
                    brokenRules.Add(rule.Value);
            }
        }

        public bool IsValid
        {
            get { return brokenRules.Count == 0; }
        }

        /// <summary>
        /// The descriptions of the broken rules.
        /// </summary>
        public string[] GetBrokenRules()
        {
            return brokenRules.Select(r => r.Description).ToArray();
        }
    }
}
