namespace DrameTix.Providers
{
    public partial class BarFactory
    {
        /// <summary>
        /// A bar opened (Push) or completed (Pop).
        /// </summary>
        private enum PushPop
        {
            Push,
            Pop,
        }
    }
}
