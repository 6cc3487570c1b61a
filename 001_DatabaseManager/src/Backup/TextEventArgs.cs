using System;

namespace DatabaseManager.Backup
{
    /// <summary>
    /// Carries a line of text, such as the action a worker has just begun.
    /// </summary>
    class TextEventArgs : EventArgs
    {
        private string text;

        public TextEventArgs(string text)
        {
            this.text = text;
        }

        public string Text
        {
            get { return text; }
        }
    }
}
