/*
 * Manages a tree of RSS feeds and feed groups held in the RssGroup table, plus a local XML cache
 * of fetched items per feed. BindGroup and BindSubGroup build the tree from one DataSet. Import
 * reads an outline file (outline elements under body, as in OPML) and inserts its nodes in one
 * transaction. CallRssService downloads a feed through GetWebPage and pulls items out with regular
 * expressions. SaveRss merges those items into Rss\<ID>.xml under the application directory,
 * BindRss shows that file newest first, and getRss and getEmptyDs give both the same layout.
 */
using System;
using System.Collections;
using System.Data;
using MinoDex.SubstrateLayer.DALayer;

namespace WinAutoCode.BULayer
{
	/// <summary>
	///	表数据对象管理： WinAutoCode.BULayer.Schema.RssGroup 相关映射操作
	/// </summary>
	[Serializable]
	public class RssGroupManager : RssGroupData
	{
		/// <summary>
		/// 数据查询
		/// </summary>
		public DataSet Search(BaseDBCon myBaseDBCon, RssGroupQuery QueryData)
		{
			//定义查询语句
			string sql = "SELECT "+WinAutoCode.BULayer.Schema.RssGroup.ID_FULL+","+WinAutoCode.BULayer.Schema.RssGroup.FullName_FULL+","+WinAutoCode.BULayer.Schema.RssGroup.URL_FULL+","+WinAutoCode.BULayer.Schema.RssGroup.ParentID_FULL+" FROM "+WinAutoCode.BULayer.Schema.RssGroup.TABLENAME+" WHERE 1 = 1 ORDER BY "+QueryData.SortField+QueryData.SortDir;
			//判断DBCON是否为空。
			bool IsNoTransaction = (myBaseDBCon == null);
			//定义Hashtable查询参数
			Hashtable ht=new Hashtable();
			//对象初始化，定义了SQL和参数
			DataSet myDataSet = new DataSet();
			try
			{
				// IsNoTransaction is true when the caller passed null. Instance returns the
				// connection actually used, and the same flag goes to CommitTransaction,
				// RollBackTransaction and Close.
				myBaseDBCon = BaseDBCon.Instance(myBaseDBCon);
				// Only ID, FullName, URL and ParentID are selected, so this result has no Type
				// column.
				myBaseDBCon.Fill(sql,myDataSet,WinAutoCode.BULayer.Schema.RssGroup.TABLENAME,ht);
				myBaseDBCon.CommitTransaction(IsNoTransaction);
			}
			catch(Exception ex)
			{
				myBaseDBCon.RollBackTransaction(IsNoTransaction);
				// The message of the new exception ends with the SQL text.
				throw new Exception(ex.Message+"\r\n"+" SQL:"+sql);
			}
			finally
			{
				myBaseDBCon.Close(IsNoTransaction);
			}
			return myDataSet;
		}

        public void BindGroup(DevExpress.XtraTreeList.TreeList myTree)
        {
            BaseDBCon myBaseDBCon = null;
            try
            {
                myBaseDBCon = new BaseDBCon();
                myBaseDBCon.Open();

                DataSet myDataSet = GetList(null, new Hashtable());

                myTree.Nodes.Clear();
                DataRow[] drs = myDataSet.Tables[0].Select("ParentId=-1");
                DevExpress.XtraTreeList.Nodes.TreeListNode Node = null;
                for (int i = 0; i < drs.Length; i++)
                {
                    Node = myTree.AppendNode(new object[] { drs[i][WinAutoCode.BULayer.Schema.RssGroup.FullName].ToString() }, null);
                    // The test is an exact match on "GROUP": groups get icon 0 and everything
                    // else, feeds included, gets 1. Import writes only "RSS" or "GROUP".
                    if (drs[i][Schema.RssGroup.Type].ToString() == "GROUP")
                    {
                        Node.SelectImageIndex = 0;
                        Node.ImageIndex = 0;
                    }
                    else
                    {
                        Node.SelectImageIndex = 1;
                        Node.ImageIndex = 1;
                    }
                    // In this tree, Category holds the feed URL, GroupId holds the icon index as
                    // text ("0" or "1"), and Type holds the row's Type value.
                    Node.Tag = new FavoriteTag(drs[i]["ID"].ToString(), drs[i][WinAutoCode.BULayer.Schema.RssGroup.URL].ToString(), drs[i][WinAutoCode.BULayer.Schema.RssGroup.FullName].ToString(), drs[i][WinAutoCode.BULayer.Schema.RssGroup.ParentID].ToString(), Node.ImageIndex.ToString(), drs[i][WinAutoCode.BULayer.Schema.RssGroup.Type].ToString());

                }
                for (int i = 0; i < myTree.Nodes.Count; i++)
                {
                    FavoriteTag tag = (FavoriteTag)myTree.Nodes[i].Tag;
                    // Only roots typed "GROUP" are expanded, so a root feed shows no children.
                    if (tag.Type == "GROUP")
                    {
                        BindSubGroup(myTree.Nodes[i], tag.ID, myTree, myDataSet);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // If the BaseDBCon constructor throws (注册码错误!), myBaseDBCon is still null and its error is kept.
                if (myBaseDBCon != null) myBaseDBCon.Close();
            }
        }

        /// <summary>
        /// Unlike the root loop, this recurses for every child, feeds included; the call simply
        /// finds nothing for a row without children. Id is placed unquoted in the filter, so it
        /// must be numeric text.
        /// </summary>
        public void BindSubGroup(DevExpress.XtraTreeList.Nodes.TreeListNode myNode, string Id, DevExpress.XtraTreeList.TreeList myTree, DataSet myDs)
        {
            DataRow[] drs = myDs.Tables[0].Select("ParentId=" + Id);
            DevExpress.XtraTreeList.Nodes.TreeListNode Node = null;
            for (int i = 0; i < drs.Length; i++)
            {
                Node = myTree.AppendNode(new object[] { drs[i][WinAutoCode.BULayer.Schema.RssGroup.FullName].ToString() }, myNode);
                if (drs[i][Schema.RssGroup.Type].ToString() == "GROUP")
                {
                    Node.SelectImageIndex = 0;
                    Node.ImageIndex = 0;
                }
                else
                {
                    Node.SelectImageIndex = 1;
                    Node.ImageIndex = 1;
                }
                Node.Tag = new FavoriteTag(drs[i]["ID"].ToString(), drs[i][WinAutoCode.BULayer.Schema.RssGroup.URL].ToString(), drs[i][WinAutoCode.BULayer.Schema.RssGroup.FullName].ToString(), drs[i][WinAutoCode.BULayer.Schema.RssGroup.ParentID].ToString(), Node.ImageIndex.ToString(), drs[i][WinAutoCode.BULayer.Schema.RssGroup.Type].ToString());
                BindSubGroup(Node, drs[i]["ID"].ToString(), myTree, myDs);
            }
        }

        /// <summary>
        /// When the download fails, GetWebPage yields an empty string, no &lt;item&gt; matches, and
        /// the list comes back empty.
        /// </summary>
        public static System.Collections.Generic.List<ServiceResponseInfoItem> CallRssService(string url)
        {
            System.Collections.Generic.List<ServiceResponseInfoItem> ResponseInfoItemList = new System.Collections.Generic.List<ServiceResponseInfoItem>();
            string rss_xml = GetWebPage(url);

            //提取出每个item
            System.Text.RegularExpressions.MatchCollection mItemContent = System.Text.RegularExpressions.Regex.Matches(rss_xml, @"<item>(.*?)</item>", System.Text.RegularExpressions.RegexOptions.Singleline);
            // The item pattern is lazy and Singleline, so each item is taken separately even
            // across line breaks. Unlike the inner patterns it is case-sensitive, so <ITEM> is not
            // found.
            ServiceResponseInfoItem itemContent = null;
            foreach (System.Text.RegularExpressions.Match m in mItemContent)
            {
                itemContent = new ServiceResponseInfoItem();
                // m.Result("$1") is the text between the item tags, and each inner field takes
                // only its first match.
                System.Text.RegularExpressions.Match mTitle = System.Text.RegularExpressions.Regex.Match(m.Result("$1"), @"<title>(.*?)</title>", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline);
                if (mTitle.Success)
                {
                    // Newlines, tabs and CDATA markers are stripped from the title only; link and
                    // author keep their raw text. "<![CDATA[Hi]]>" becomes "Hi".
                    itemContent.Title = mTitle.Result("$1").Replace("\n", "").Replace("\t", "").Replace("<![CDATA[", "").Replace("]]>", "");
                }
                System.Text.RegularExpressions.Match mLink = System.Text.RegularExpressions.Regex.Match(m.Result("$1"), @"<link>(.*?)</link>", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline);
                if (mLink.Success)
                {
                    itemContent.Link = mLink.Result("$1");
                }
                System.Text.RegularExpressions.Match mAuthor = System.Text.RegularExpressions.Regex.Match(m.Result("$1"), @"<author>(.*?)</author>", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline);
                if (mAuthor.Success)
                {
                    itemContent.Author = mAuthor.Result("$1") ;
                }
                System.Text.RegularExpressions.Match mPubDate = System.Text.RegularExpressions.Regex.Match(m.Result("$1"), @"<pubDate>(.*?)</pubDate>", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline);
                if (mPubDate.Success)
                {
                    try
                    {
                        // 14:05:30 gives "14:05". An unparsable date leaves PubDate null.
                        itemContent.PubDate = Convert.ToDateTime(mPubDate.Result("$1")).ToString("yyyy-MM-dd HH:mm");
                    }
                    catch (Exception)
                    {
                    }
                }
                // An item is added even when none of its fields matched.
                ResponseInfoItemList.Add(itemContent);
            }
            return ResponseInfoItemList;
        }

        /// <summary>
        /// ReadXml runs before the try, so an unreadable file throws to the caller. Inside the try,
        /// every insert shares one transaction. Any later failure rolls back all rows and is shown
        /// in a message box rather than thrown; this includes a non-numeric ParentId or a missing
        /// title, type or xmlUrl column.
        /// </summary>
        public void Import(string Path, string ParentId)
        {
            DataSet myDs = new DataSet();
            myDs.ReadXml(Path);

            BaseDBCon myBaseDBCon = new BaseDBCon();
            try
            {
                myBaseDBCon.Open();
                myBaseDBCon.BeginTransaction();

                RssGroupManager myRssGroup = null;
                // ReadXml puts all nested outline elements into one "outline" table. Each row gets
                // its own outline_Id and the parent's key in outline_Id_0, while top-level
                // outlines carry body_Id; 0 selects those under the first body.
                DataRow[] drs = myDs.Tables["outline"].Select("body_Id='0'");
                for (int i = 0; i < drs.Length; i++)
                {
                    myRssGroup = new RssGroupManager();
                    myRssGroup.ParentID = int.Parse(ParentId);
                    myRssGroup.FullName = drs[i]["title"].ToString();
                    // Any casing of "rss" gives "RSS", and anything else gives "GROUP". A missing
                    // xmlUrl becomes an empty URL.
                    myRssGroup.Type = drs[i]["type"].ToString().ToUpper() == "RSS" ? "RSS" : "GROUP";
                    myRssGroup.URL = drs[i]["xmlUrl"] == System.DBNull.Value ? "" : drs[i]["xmlUrl"].ToString();
                    myRssGroup.Add(myBaseDBCon);
                    // The new ID is read back as the largest ID with this FullName, so a group whose
                    // title already exists still gets its own new ID and its children go under it.
                    string ParentDBId = myRssGroup.GetProperty(myBaseDBCon, "MAX(ID)", "FullName", myRssGroup.FullName);
                    // Children are imported under the new row whatever its type, unlike ImportSub,
                    // which stops at feeds.
                    ImportSub(myDs.Tables["outline"], drs[i]["outline_Id"].ToString(), ParentDBId, myBaseDBCon);
                }
                myBaseDBCon.CommitTransaction();
                System.Windows.Forms.MessageBox.Show("导入成功", "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                myBaseDBCon.RollBackTransaction();
                System.Windows.Forms.MessageBox.Show(ex.Message, "ERROR", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            finally
            {
                myBaseDBCon.Close();
            }
        }
        /// <summary>
        /// Inserts the outlines whose outline_Id_0 equals ParentOutlineId under DBParentId, using
        /// the caller's connection and transaction; it never commits. Only non-RSS rows recurse, so
        /// feeds stay leaves.
        /// </summary>
        public void ImportSub(DataTable mydt, string ParentOutlineId, string DBParentId, BaseDBCon myBaseDBCon)
        {
            DataRow[] drs = mydt.Select("outline_Id_0='" + ParentOutlineId + "'");
            RssGroupManager myRssGroup = null;

            for (int i = 0; i < drs.Length; i++)
            {
                myRssGroup = new RssGroupManager();
                myRssGroup.ParentID = int.Parse(DBParentId);
                myRssGroup.FullName = drs[i]["title"].ToString();
                myRssGroup.Type = drs[i]["type"].ToString().ToUpper() == "RSS" ? "RSS" : "GROUP";
                myRssGroup.URL = drs[i]["xmlUrl"] == System.DBNull.Value ? "" : drs[i]["xmlUrl"].ToString();

                myRssGroup.Add(myBaseDBCon);
                string NewDBId = myRssGroup.GetProperty(myBaseDBCon, "MAX(ID)", "FullName", myRssGroup.FullName);
                if (drs[i]["type"].ToString().ToUpper() != "RSS")
                {
                    ImportSub(mydt, drs[i]["outline_Id"].ToString(), NewDBId, myBaseDBCon);
                }
            }
        }
        /// <summary>
        /// The body is decoded as UTF-8 whatever charset the server declares. Any error, a timeout
        /// included, is swallowed, and the text read so far is returned, or an empty string if
        /// nothing was read.
        /// </summary>
        private static string GetWebPage(string url)
        {
            System.Text.StringBuilder strReturn = new System.Text.StringBuilder();
            System.Net.WebRequest request = System.Net.WebRequest.Create(url);
            request.Timeout = 30000; //30秒连接超时设置
            try
            {
                using (System.Net.WebResponse response = request.GetResponse())
                {
                    System.IO.Stream responseStream = response.GetResponseStream();

                    byte[] buffer = new byte[512];

                    int actuallyReadLength = responseStream.Read(buffer, 0, 512);

                    System.Text.Encoding encode = System.Text.Encoding.GetEncoding("utf-8");
                    // One Decoder is kept across reads, so a multi-byte character split at a
                    // 512-byte boundary is held back and completed with the next chunk.
                    System.Text.Decoder decoder = encode.GetDecoder();
                    char[] chars = new char[encode.GetMaxCharCount(512 + 4)];

                    while (actuallyReadLength > 0)
                    {
                        int charCount = decoder.GetChars(buffer, 0, actuallyReadLength, chars, 0);
                        strReturn.Append(chars, 0, charCount);

                        actuallyReadLength = responseStream.Read(buffer, 0, 512);
                    }
                }
            }
            catch (Exception)
            {
            }

            return strReturn.ToString();
        }

        /// <summary>
        /// Shows only the cached file for ID and downloads nothing, so fresh items appear only
        /// after SaveRss. BeginUpdate and EndUpdate wrap the clear and the fill so the tree redraws
        /// once.
        /// </summary>
        public void BindRss(string ID, string URL, DevExpress.XtraTreeList.TreeList myTree)
        {
            myTree.BeginUpdate();
            myTree.Nodes.Clear();
            DataSet myDs = getRss(ID);//org value
           
            // PubDate is a string column, so this is a text sort. The fixed "yyyy-MM-dd HH:mm"
            // form written by CallRssService makes text order match time order.
            myDs.Tables[0].DefaultView.Sort = "PubDate desc";
           
            DevExpress.XtraTreeList.Nodes.TreeListNode Node = null;
            // ToTable copies the rows in view order, so Rows[i] follows the sort. The copy's own
            // DefaultView is unsorted and unfiltered, so its Count equals the row count.
            DataTable dt = myDs.Tables[0].DefaultView.ToTable();
            //按时间倒序
            for (int i = 0; i < dt.DefaultView.Count;i++)
            {
                Node = myTree.AppendNode(new object[] { dt.Rows[i]["Title"].ToString(), dt.Rows[i]["PubDate"].ToString(), dt.Rows[i]["Author"].ToString() }, null);
                Node.Tag = dt.Rows[i]["Link"].ToString();

            }
            myTree.EndUpdate();
        }

        /// <summary>
        /// A fresh item is added only when no cached row has the same Title and PubDate, and cached
        /// rows are never removed. Every error, including a failed write, is swallowed.
        /// </summary>
        public static void SaveRss(string ID, string URL)
        {
            try
            {
                DataSet myDs = getRss(ID);//old value
                System.Collections.Generic.List<ServiceResponseInfoItem> ResponseInfoItemList = CallRssService(URL);
                DataRow dr = null;
                for (int i = 0; i < ResponseInfoItemList.Count; i++)
                {
                    // Single quotes are doubled for the filter syntax, so the title It's becomes
                    // Title='It''s'. A null Title or PubDate is matched as an empty string.
                    if (myDs.Tables[0].Select("Title='" + (ResponseInfoItemList[i].Title ?? "").Replace("'", "''") + "' and PubDate='" + (ResponseInfoItemList[i].PubDate ?? "").Replace("'", "''") + "'").Length == 0)
                    {
                        dr = myDs.Tables[0].NewRow();
                        dr["Title"] = ResponseInfoItemList[i].Title;
                        dr["PubDate"] = ResponseInfoItemList[i].PubDate;
                        dr["Author"] = ResponseInfoItemList[i].Author;
                        dr["Link"] = ResponseInfoItemList[i].Link;
                        myDs.Tables[0].Rows.Add(dr);
                    }
                }

                // The Rss folder exists here because getRss called CheckDir first.
                myDs.WriteXml(AppDomain.CurrentDomain.BaseDirectory + @"Rss\" + ID + ".xml");
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// WriteXml names the root element after the DataSet ("Solution") and each row after the
        /// table ("Tables"), and getRss reads back into this same shape. All four columns are
        /// untyped strings.
        /// </summary>
        private static DataSet getEmptyDs()
        {
            DataSet myDs = new DataSet("Solution");
            DataTable dt = new DataTable("Tables");
            myDs.Tables.Add(dt); 
            dt.Columns.AddRange(new System.Data.DataColumn[] {
								new System.Data.DataColumn("Title"),
								new System.Data.DataColumn("PubDate"),
								new System.Data.DataColumn("Author"),
                                new System.Data.DataColumn("Link")});
            return myDs;
        }
        public static DataSet getRss(string ID)
        {
            CheckDir();
            DataSet myDs = new DataSet();
            // With no cache file yet, the empty four-column set is returned.
            if (!System.IO.File.Exists(AppDomain.CurrentDomain.BaseDirectory + @"Rss\" + ID + ".xml"))
            {
               myDs = getEmptyDs();
            }
            else
            {
                // Read into the schema of getEmptyDs, so Tables[0] and its columns exist even when
                // the file holds no item, as after a first save whose fetch failed.
                myDs = getEmptyDs();
                myDs.ReadXml(AppDomain.CurrentDomain.BaseDirectory + @"Rss\" + ID + ".xml");
            }
            return myDs;
        }
        public static void CheckDir()
        {
            if (!System.IO.Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + @"Rss\"))
            {
                System.IO.Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + @"Rss\");
            }
        }
	}
}
