/*
 * Collection editor for the bar filter item list that raises a static ListChanged event when its
 * editing dialog closes with OK.
 */
using System;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using DrameTix.Simulation;

namespace DrameTix.Simulation.Design
{
    public class BarFilterItemListEditor : CollectionEditor
    {
        private CollectionForm collectionForm;

        /// <summary>
        /// Because the event is static, its handlers hear about edits from every editor instance
        /// and stay attached until removed.
        /// </summary>
        public static event EventHandler ListChanged;

        public BarFilterItemListEditor(Type type) : base(type)
        {
        }

        protected override CollectionForm CreateCollectionForm()
        {
            // The form is kept in a field so the close handler can read its dialog result.
            this.collectionForm = base.CreateCollectionForm();
            this.collectionForm.FormClosed += OnFormClosed;
            return this.collectionForm;
        }

        private void OnFormClosed(object sender, FormClosedEventArgs e)
        {
            // Cancel, or any result other than OK, raises nothing.
            if (this.collectionForm.DialogResult != DialogResult.OK)
                return;

            if (BarFilterItemListEditor.ListChanged != null)
                BarFilterItemListEditor.ListChanged((object)this, EventArgs.Empty);
        }
    }
}
