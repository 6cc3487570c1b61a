using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace DrameTix.Tests
{
    /// <summary>
    /// The property grid's side of an editor: the edited provider, and the dialog it shows.
    /// </summary>
    internal class EditorService : ITypeDescriptorContext, IWindowsFormsEditorService
    {
        public Form Shown;
        private readonly Func<Form, DialogResult> onShown;

        public EditorService(object instance, Func<Form, DialogResult> onShown = null)
        {
            Instance = instance;
            this.onShown = onShown;
        }

        /// <summary>
        /// Opens the editor of a provider's property as the host's property grid does, and returns
        /// the window it shows.
        /// </summary>
        public static Form Open(object instance, string property)
        {
            EditorService service = new EditorService(instance);
            UITypeEditor editor = (UITypeEditor)TypeDescriptor.GetProperties(instance)[property].GetEditor(typeof(UITypeEditor));
            editor.EditValue(service, service, null);
            return service.Shown;
        }

        /// <summary>
        /// Opens the editor of a property as the host's property grid does, with the property's
        /// value; the dialog it shows is handed to onShown, whose answer closes it.
        /// </summary>
        public static void Edit(object instance, string property, Func<Form, DialogResult> onShown)
        {
            PropertyDescriptor descriptor = TypeDescriptor.GetProperties(instance)[property];
            EditorService service = new EditorService(instance, onShown);
            ((UITypeEditor)descriptor.GetEditor(typeof(UITypeEditor))).EditValue(service, service, descriptor.GetValue(instance));
        }

        public object Instance { get; private set; }
        public IContainer Container { get { return null; } }
        public PropertyDescriptor PropertyDescriptor { get { return null; } }
        public void OnComponentChanged() { }
        public bool OnComponentChanging() { return true; }
        public object GetService(Type serviceType) { return serviceType == typeof(IWindowsFormsEditorService) ? this : null; }
        public void CloseDropDown() { }
        public void DropDownControl(Control control) { }

        public DialogResult ShowDialog(Form dialog)
        {
            Shown = dialog;
            if (onShown == null)
                return DialogResult.OK;
            dialog.Show();
            Application.DoEvents();
            DialogResult result = onShown(dialog);
            dialog.DialogResult = result;
            dialog.Close();
            return result;
        }
    }
}
