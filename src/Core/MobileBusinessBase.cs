using System;
using System.ComponentModel;
using Csla;

namespace QuateRio.Mobile.Core
{
    /// <summary>
    /// The base of the editable business objects: saving through Insert and Update, and the hooks
    /// that the child classes' methods run through.
    /// </summary>
    [Serializable()]
    public abstract class MobileBusinessBase<T> : BusinessBase<T> where T : MobileBusinessBase<T>
    {
        #region New and Save

        /// <summary>
        /// Marks the object new and checks its rules.
        /// </summary>
        protected void OnNew()
        {
            // The rules are checked as soon as the object is marked new, so a fresh object's
            // broken rules are known before any edit or Save.
            MarkNew();
            ValidationRules.CheckRules();
        }

        /// <summary>
        /// Inserts a new object, or updates a changed one; an object with broken rules is refused.
        /// </summary>
        public virtual T Save()
        {
            // Broken rules are checked before either write, so neither Insert nor Update ever runs
            // on an invalid object; the message lists every broken rule.
            if (!IsValid)
            {
                throw new MobileException("The record can not be saved: " + string.Join("; ", ValidationRules.GetBrokenRules()));
            }
            // A new object is inserted even when unchanged, while a saved object that is not dirty
            // writes nothing.
            if (IsNew)
            {
                Insert();
            }
            else if (IsDirty)
            {
                Update();
            }
            return (T)this;
        }

        protected abstract void Insert();

        protected abstract void Update();

        #endregion

        #region Child Class Hooks

        protected virtual void BeforeInsert() { }

        protected virtual void AfterInsert() { }

        protected virtual void BeforeUpdate() { }

        protected virtual void AfterUpdate() { }

        protected virtual void BeforeDelete() { }

        protected virtual void AfterDelete() { }

        protected virtual void AfterFetch() { }

        protected virtual void AddCustomBusinessRules() { }

        protected virtual void BusinessObject_PropertyChanged(object sender, PropertyChangedEventArgs e) { }

        #endregion
    }
}
