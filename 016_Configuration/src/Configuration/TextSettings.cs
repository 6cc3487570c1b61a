/*
 * Holds four separate strings, each with its own get and set method. The setters store their
 * argument as given, with no check for null or blank text. A getter returns null until its setter
 * has been called, and setting one value never changes another.
 */
namespace Configuration
{
    class TextSettings
    {
        private string firstText;

        private string secondText;

        private string thirdText;

        private string fourthText;

        public string GetFirstText()
        {
            return this.firstText;
        }

        public void SetFirstText(string value)
        {
            this.firstText = value;
        }

        public string GetSecondText()
        {
            return this.secondText;
        }

        public void SetSecondText(string value)
        {
            this.secondText = value;
        }

        public string GetThirdText()
        {
            return this.thirdText;
        }

        public void SetThirdText(string value)
        {
            this.thirdText = value;
        }

        public string GetFourthText()
        {
            return this.fourthText;
        }

        public void SetFourthText(string value)
        {
            this.fourthText = value;
        }
    }
}
