/*
 * Holds one response item's title, author, publication date and link as strings that start empty,
 * exposed through get/set properties.
 */
namespace WinAutoCode.BULayer
{
   public  class ServiceResponseInfoItem
    {
       string _title = string.Empty;
       string _author = string.Empty;
       string _pubDate = string.Empty;
       string _link = string.Empty;

        #region Public Properties

        public string Title
        {
            get { return _title ; }
           set { _title = value; }
        }

        public string Link
        {
            get { return _link; }
            set { _link = value; }
        }

        public string PubDate
        {
            get { return _pubDate; }
            set
            {
                // Returns early when the value is unchanged (ordinal comparison); otherwise it
                // stores the value, the same result as plain assignment.
                if (_pubDate == value)
                    return;
                _pubDate = value;
            }
        }

        public string Author
        {
            get { return _author; }
            set
            {
                // Same early return as PubDate when the new author equals the stored one.
                if (_author == value)
                    return;
                _author = value;
            }
        }

        #endregion
    }
}
