using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace MusicManager.Localization
{
    /// <summary>
    /// This markup extension represents the class for localizing. 
    /// 
    /// With this class, you could get the localized value from somewhere in XAML files.
    /// </summary>
    [MarkupExtensionReturnType(typeof(string))]
    [ContentProperty("Key")]
    public class LocalizeExtension : MarkupExtension, IWeakEventListener, INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// The dictionary of targetObjects and targetProperties.
        /// </summary>
        private readonly Dictionary<WeakReference, object> targetObjects;

        /// <summary>
        /// The value indicating the current value.
        /// </summary>
        private string currentValue;

        /// <summary>
        /// The name of the resource.
        /// </summary>
        private string resourceName;

        /// <summary>
        /// The local manager to help get the resource.
        /// </summary>
        [Import]
        private ILocalizationManager _localizationManager;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the LocalizeExtension class.
        /// </summary>
        public LocalizeExtension()
        {
            // The dictionary maps a weak reference of each target object to its target property,
            // so the extension never keeps a target element alive by itself.
            this.targetObjects = new Dictionary<WeakReference, object>();
            CompositionInitializer.SatisfyImports(this);
        }

        /// <summary>
        /// Initializes a new instance of the LocalizeExtension class.
        /// </summary>
        /// <param name="key">The resource key.</param>
        public LocalizeExtension(string key)
            : this()
        {
            // Key is the resource key passed to the localization manager in every lookup.
            this.Key = key;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The event triggered when a property gets changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets the current value.
        /// </summary>
        public string CurrentValue 
        {
            get
            {
                return this.currentValue;
            }

            // The setter raises PropertyChanged, so each culture change that goes through
            // SetNewValue notifies listeners even when the text is unchanged.
            private set
            {
                this.currentValue = value;
                this.RaiseNotifyPropertyChanged("CurrentValue");
            }
        }

        /// <summary>
        /// Gets or the value indicating the value to use in design mode.
        /// </summary>
        [DesignOnly(true)]
        public object DesignValue { get; set; }

        /// <summary>
        /// Gets or sets the value indicating the name of the specific resource file.
        /// </summary>
        public string ResourceName 
        {
            get
            {
                return this.resourceName;
            }

            set
            {
                // An empty or null resource name is always stored as null, so lookups see a single
                // "no resource file" value.
                this.resourceName = !string.IsNullOrEmpty(value) ? value : null;
            }
        }

        /// <summary>
        /// Gets or sets the key.
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// Gets or sets the initialized value.
        /// </summary>
        [ConstructorArgument("Key")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string InitializeValue { get; set; }

        /// <summary>
        /// Gets the dictionary of targetObjects and targetProperties.
        /// </summary>
        public Dictionary<WeakReference, object> TargetObjects
        {
            get
            {
                return this.targetObjects;
            }
        }

        #endregion

        #region Methods

        #region Implement abstract methods

        /// <summary>
        /// Returns an object that is set as the value of the target property for this markup extension.
        /// </summary>
        /// <param name="serviceProvider">Object that can provide services for the markup extension. In this class, it would provide an IProvideValueTarget.</param>
        /// <returns>The object value to set on the property where the extension is applied.</returns>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Show key in design mode.
            if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
            {
                // In design mode no localization manager is used; the raw key is shown.
                return Key;
            }

            // Return this in Xaml template editor.
            if (serviceProvider == null)
            {
                // With no service provider there is no target to register, so the extension itself
                // is returned and resolved later.
                return this;
            }

            // Get the target object and property.
            IProvideValueTarget provideValueTarget = serviceProvider.GetService(typeof(IProvideValueTarget)) as IProvideValueTarget;

            // Check the service.
            if (provideValueTarget == null)
            {
                return this;
            }

            // We don't support using as a binding.
            if (provideValueTarget.TargetObject is Binding)
            {
                // Inside a Binding there is no property to update on culture change, so this use
                // is rejected.
                throw new InvalidOperationException("Use as binding is not supported!");
            }

            // Handle DependencyProperty and PropertyInfo.
            object targetProperty = null;

            // Only dependency properties and CLR properties can be updated later; any other target
            // property falls through and the extension is returned.
            if (provideValueTarget.TargetProperty is DependencyProperty || provideValueTarget.TargetProperty is PropertyInfo)
            {
                targetProperty = provideValueTarget.TargetProperty;
            }

            // Check target property.
            if (targetProperty == null)
            {
                // Return this extension for nested extensions.
                return this;
            }

            // Check they are valid to support in this extension.
            if (!(provideValueTarget.TargetObject is DependencyObject) && !(provideValueTarget.TargetProperty is PropertyInfo))
            {
                // A dependency property on a non-DependencyObject target, such as a template or
                // setter, cannot be set directly, so the extension is returned for WPF to apply
                // later.
                return this;
            }

            // Check whether the target has exists.
            bool exist = this.targetObjects.Any((kvp) => kvp.Key.Target == provideValueTarget.TargetObject && kvp.Value == provideValueTarget.TargetProperty);

            // Only DependencyObject targets are tracked for culture changes. A PropertyInfo target
            // on a plain object gets the current string once and is never updated.
            if (provideValueTarget.TargetObject is DependencyObject && !exist)
            {
                // Add the ListherEventManager if necessary
                if (this.targetObjects.Count == 0)
                {
                    // Listen the culture change event.
                    this._localizationManager.AddEventListener(this);
                }

                // Add the object and property to the dictionary.
                this.targetObjects.Add(new WeakReference(provideValueTarget.TargetObject), provideValueTarget.TargetProperty);

                // Add object dependency to make the object alive.
                ObjectDependencyManager.AddObjectDependency(new WeakReference(provideValueTarget.TargetObject), this);
            }

            // Get the localized value.
            return this._localizationManager.GetString(this.Key, this.resourceName);
        }

        #endregion

        /// <summary>
        /// Sets the given target object's property using the new resource.
        /// </summary>
        /// <param name="targetObject">The given target object.</param>
        /// <param name="targetProperty">The given target property.</param>
        /// <returns>True if the binding is setted, false if the binding exists before.</returns>
        public bool SetBinding(DependencyObject targetObject, object targetProperty)
        {
            // Check the target property.
            if (!(targetProperty is DependencyProperty) && !(targetProperty is PropertyInfo))
            {
                throw new ArgumentException("The targetProperty should be a DependencyProperty or PropertyInfo!", "targetProperty");
            }

            // Check the target object and property if they are existing or not.
            bool exist = this.targetObjects.Any((kvp) => kvp.Key.Target == targetObject && kvp.Value == targetProperty);

            // If the object and property are not existing, set the binding object.
            if (!exist)
            {
                // Add the ListherEventManager if necessary
                if (this.targetObjects.Count == 0)
                {
                    // Listen the culture change event.
                    this._localizationManager.AddEventListener(this);
                }

                // Add the object and property to the dictionary.
                this.targetObjects.Add(new WeakReference(targetObject), targetProperty);

                // Add object dependency to make the object alive.
                ObjectDependencyManager.AddObjectDependency(new WeakReference(targetObject), this);

                // Get the new localized value.
                object newValue = this._localizationManager.GetString(this.Key, this.resourceName);

                // SetBinding pushes the value itself, because unlike ProvideValue its return value
                // is not assigned to the property.
                this.SetTargetValue(targetObject, targetProperty, newValue);

                // Success.
                return true;
            }
            else
            { 
                // This object and property has been setted.
                return false;
            }
        }
        
        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public sealed override string ToString()
        {
            return string.Format("{0} -> {1}", base.ToString(), this.Key);
        }

        #region Implement IWeakEventListener

        /// <summary>
        /// Receives events from the centralized event manager.
        /// </summary>
        /// <param name="managerType">The type of the WeakEventManager calling this method.</param>
        /// <param name="sender">Object that originated the event.</param>
        /// <param name="e">Event data.</param>
        /// <returns>True if the listener handled the event. It is considered an error by the WeakEventManager handling in WPF to register a listener for an event that the listener does not handle.</returns>
        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            // Returning false for other managers follows the WeakEventManager rule that a listener
            // must handle every event it registers for.
            if (managerType == typeof(WeakCultureChangedEventManager))
            {
                this.HandleNewValue();

                return true;
            }

            return false;
        }

        /// <summary>
        /// Handles the new value to update target objects after localizethe key or culture change.
        /// </summary>
        protected virtual void HandleNewValue()
        {
            // ResourceName and resourceName always hold the same value, so this lookup matches the
            // one in ProvideValue.
            this.SetNewValue(this._localizationManager.GetString(this.Key, this.ResourceName));
        }

        #endregion

        /// <summary>
        /// Update the value in all target objects.
        /// </summary>
        /// <param name="newValue">The new value.</param>
        protected void SetNewValue(string newValue)
        {
            this.CurrentValue = newValue;
            // CurrentValue is updated before this early exit, so binding to CurrentValue still
            // works when there are no tracked targets.
            if (this.targetObjects.Count == 0)
            {
                return;
            }

            foreach (var item in targetObjects)
            {
                // Check the target object.
                if (!item.Key.IsAlive)
                {
                    // Targets that have been collected are skipped but stay in the dictionary. A
                    // dead entry still counts toward Count, so the listener is not registered
                    // again.
                    continue;
                }

                // The cast holds because only DependencyObject targets are ever added to the
                // dictionary.
                this.SetTargetValue((DependencyObject)item.Key.Target, item.Value, newValue);
            }
        }

        /// <summary>
        /// Notifies that a property has changed.
        /// </summary>
        /// <param name="propertyName">The name of the property.</param>
        private void RaiseNotifyPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Sets the specific value with the given target object and property, the property must be <see cref="DependencyProperty"/> or <see cref="PropertyInfo"/>.
        /// </summary>
        /// <param name="targetObject">The target object.</param>
        /// <param name="targetProperty">The target property.</param>
        /// <param name="value">The new value.</param>
        private void SetTargetValue(DependencyObject targetObject, object targetProperty, object value)
        {
            if (targetProperty is DependencyProperty)
            {
                // The property is matched by its runtime type to choose between the
                // DependencyProperty and PropertyInfo setters; any other type is ignored without
                // an error.
                this.SetTargetValue(targetObject, (DependencyProperty)targetProperty, value);
            }

            if (targetProperty is PropertyInfo)
            {
                this.SetTargetValue(targetObject, (PropertyInfo)targetProperty, value);
            }
        }

        /// <summary>
        /// Sets the specific value with the given target object and property.
        /// </summary>
        /// <param name="targetObject">The target object.</param>
        /// <param name="targetProperty">The target property.</param>
        /// <param name="value">The new value.</param>
        private void SetTargetValue(DependencyObject targetObject, DependencyProperty targetProperty, object value)
        {
            // Set the value to the specific dependency object.
            targetObject.SetValue(targetProperty, value);
        }

        /// <summary>
        /// Sets the specific value with the given target object and property.
        /// </summary>
        /// <param name="targetObject">The target object.</param>
        /// <param name="targetProperty">The target property.</param>
        /// <param name="value">The new value.</param>
        private void SetTargetValue(DependencyObject targetObject, PropertyInfo targetProperty, object value)
        {
            // Set the value to the specific dependency object.
            targetProperty.SetValue(targetObject, value, null);
        }

        #endregion
    }
}
