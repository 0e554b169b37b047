/*
 * Generates one business-layer C# source file from an XML template and a DataTable of field rows.
 * The constructor opens the output file, finds the key field and registers the placeholders.
 * Generator then walks the children of the template node and dispatches each by element name to
 * builders that feed a CodeGenerator, which writes only after all nodes are handled. MakeKeyWord
 * replaces placeholders such as @@FIELD in template text using a row index. Loop nodes advance
 * that index, so the same child nodes are emitted once per field. A method node builds a
 * CodeMemberMethod that its expression, content and loop children fill before it is added.
 */
using System;
using System.IO;
using System.Text;
using System.Data;
using System.Xml;
using System.Collections;
using System.Reflection;
using System.CodeDom;
using Microsoft.CSharp;
using System.CodeDom.Compiler;

namespace WinAutoCode.BULayer
{
	/// <summary>
	/// BUACGT 的摘要说明。
	/// </summary>
	public class BUACGT
	{
		/// <summary>
		/// Opened by the constructor and closed by Generator, so each instance writes its file
		/// once.
		/// </summary>
		private System.IO.StreamWriter codeWriter;
		/// <summary>
		/// Maps placeholder text to its kind: ARRAY placeholders take a value from the current
		/// field row, VAR placeholders one value for the whole table.
		/// </summary>
		public Hashtable KeyWords = new Hashtable();
		/// <summary>
		/// Field rows are read by column: 字段名 gives the field name, 字段说明 its description, and
		/// DBType marks the primary key.
		/// </summary>
		public System.Data.DataTable Fields;
		public int CurrentFieldsIndex;
		public	System.Xml.XmlNode ACGNode;
		private CodeGenerator myGenerator ;
		public string KeyField = string.Empty;
		public string ClassName = string.Empty;
		public string FilePath = string.Empty;

		private string NameSpace
		{
			get { return mySolution.NameSpace+".BULayer"; }
		}

		/// <summary>
		/// The constructor replaces this with its solution as its last step; the NameSpace property
		/// reads it when MakeClass runs.
		/// </summary>
		private SolutionManager mySolution = new SolutionManager();


		private string TableName = string.Empty;
		public BUACGT(System.Data.DataTable paramFields,XmlNode paramACGNode,string paramTableName,string paramClassName,SolutionManager paramSolution)
		{
			ClassName = paramClassName;

			// FileMode.Create truncates any existing file at this path. The path is built by plain
			// concatenation, so SaveDir and the BU directory must already end with a separator.
			// Without a class name the file is named after the table, like the Data and Manager files.
			codeWriter = new StreamWriter(File.Open(paramSolution.SaveDir+paramSolution.getBUDir(paramClassName)+(ClassName.Length > 0 ? ClassName : paramTableName)+paramSolution.SchemaClassName+ ".cs", FileMode.Create), System.Text.Encoding.GetEncoding("utf-8"));
			Fields = paramFields;
			// Fields must be set before this call, since getKeyField reads its rows.
			KeyField = this.getKeyField();
			LoadKeyWords();
			ACGNode = paramACGNode;
			TableName = paramTableName;

			this.FilePath = paramSolution.SaveDir;

			this.mySolution = paramSolution;
		}

		public string getKeyField()
		{
			// Returns the 字段名 of the first row whose DBType is exactly PrimaryKey, or an empty
			// string when none matches; that empty string then replaces @@KeyField.
			for(int i = 0 ; i < this.Fields.Rows.Count;i++)
			{
				if(this.Fields.Rows[i]["DBType"].ToString() == "PrimaryKey")
				{
					return this.Fields.Rows[i]["字段名"].ToString();
				}
			}
			return string.Empty;
		}
		public void Generator()
		{
			try
			{
				// Template children are dispatched in document order with row index 0. Generate
				// runs only after every node is handled, and the finally closes the writer even
				// when a builder throws.
				myGenerator = new CodeGenerator(codeWriter);
				for(XmlNode myNode = ACGNode.ChildNodes[0] ; myNode != null; myNode = myNode.NextSibling)
				{
					MakeNode(myNode,0);
				}
				myGenerator.Generate();
			}
			finally
			{
				codeWriter.Close();
			}
		}

		/// <summary>
		/// 遍历的结点下级结点
		/// </summary>
		/// <param name="myNode"></param>
		/// <param name="CurrentIndex"></param>
		public void MakeNode(XmlNode myNode,int CurrentIndex)
		{
			string RegionStatus = "";
			string RegionDescript = "";
			// Dispatches a top-level node by its exact element name; any other name, ACG_REGION
			// included, emits nothing. Members are added with the empty region status and
			// description declared above.
			switch(myNode.Name)
			{
				case "ACG_TITLE":
					MakeTitle(myNode);
					break;
				case "ACG_CLASS":
					MakeClass(myNode);
					break;
				case "ACGT_FOR":
					MakeFor(myNode);
					break;
				case "ACG_MEMBER":
					MakeMember(myNode,CurrentIndex,RegionStatus,RegionDescript);
					break;
				case "ACG_Method":
					MakeMethod(myNode);
					break;
			}
		}

		/// <summary>
		/// 为方法建立的结点
		/// </summary>
		/// <param name="myNode"></param>
		/// <param name="CurrentIndex"></param>
		/// <param name="paramMethod"></param>
		public void MakeNode(XmlNode myNode,int CurrentIndex ,CodeMemberMethod paramMethod)
		{
			// Dispatches a node inside a method body; any other name, such as the method's CONFIG
			// child, is ignored.
			switch(myNode.Name)
			{
				case "ACGT_FOR":
					MakeFor(myNode,paramMethod);
					break;
				case "ACG_EXPRESSION":
					MakeExpression(myNode,CurrentIndex,paramMethod);
					break;
				case "ACG_CONTENT":
					MakeContents(myNode,CurrentIndex,paramMethod);
					break;
			}
		}
//获得节点是否是区域节点
		public void FilterRegion(XmlNode myNode,ref string RegionStatus,ref string RegionDesc)
		{
			// A START marker just before the node sets START and copies its description, and an
			// END marker just after it sets END. For a node between both markers, END is the
			// status left, and the START description stays.
			if(myNode.PreviousSibling != null)
			{
				if(myNode.PreviousSibling.Name == "ACG_REGION")
				{
					string theRegionStatus = myNode.PreviousSibling.SelectSingleNode("STATUS").InnerText;
					if(theRegionStatus.ToUpper() == "START")
					{//如果是一个区域的起始标记
						RegionStatus = "START";
						RegionDesc = myNode.PreviousSibling.SelectSingleNode("DESCRIPTION").InnerText;
					}
				}
			}
			if(myNode.NextSibling != null)
			{
				if(myNode.NextSibling.Name == "ACG_REGION")
				{//看下级结点是否是区域的结束标记
					string theRegionStatus = myNode.NextSibling.SelectSingleNode("STATUS").InnerText;
					if(theRegionStatus.ToUpper() == "END")
					{
						RegionStatus = "END";
					}
				}
			}
		}

		public void MakeRegion(XmlNode myNode)
		{
			string RegionStatus = myNode.SelectSingleNode("STATUS").InnerText;
			string RegionDescription = myNode.SelectSingleNode("DESCRIPTION").InnerText;
			
		}
//制作标题节点
		public void MakeTitle(XmlNode myNode)
		{
			
			
			XmlNodeList Nodes =myNode.SelectNodes("TITLE");
			foreach(XmlElement eleNode in Nodes)
			{
				// TITLE texts get placeholder substitution at row 0, while USING texts pass as
				// written. AddUsing runs only after both lists are handed over.
				myGenerator.SetUsing(MakeKeyWord(eleNode.InnerText,0));
					
			}
			Nodes =myNode.SelectNodes("USING");
			foreach(XmlElement eleNode in Nodes)
			{
				myGenerator.SetUsingAtferUsing(eleNode.InnerText);
					
			}

			myGenerator.AddUsing();
			
		}
//制作类别节点
		public void MakeClass(XmlNode myNode)
		{
			string theNameSpace = string.Empty;
			string theClassName = String.Empty;
			TypeAttributes thetypeAttributes = TypeAttributes.Public;
			XmlNodeList Nodes =myNode.SelectNodes("add");
			foreach(XmlElement eleNode in Nodes)
			{
				switch(eleNode.GetAttribute("key"))
				{
					case "NAMESPACE":
						theNameSpace = MakeKeyWord(eleNode.GetAttribute("value"),0);
						break;
					case "CLASSNAME":
						theClassName = MakeKeyWord(eleNode.GetAttribute("value"),0);
						break;
					case "ATTRIBLE":
						 thetypeAttributes = GetAttributesForTypeAttributes(eleNode.GetAttribute("value"));
						break;
				}
			}
			// NameSpace ends in .BULayer, so its length is above zero; for a solution namespace
			// Shop the class goes in Shop.BULayer.Schema.
			if(NameSpace.Length > 0)
			{
				theNameSpace = NameSpace+".Schema";
			}
			// A non-empty constructor class name wins over the template CLASSNAME. With neither, the
			// class is named after the table, as the Data and Manager classes are.
			if(ClassName.Length > 0)
			{
				theClassName = ClassName;
			}
			else if(theClassName.Length == 0)
			{
				theClassName = TableName;
			}
			// The chosen name is substituted again, so a placeholder inside the constructor name
			// or the table name is also replaced.
			myGenerator.AddClass(theNameSpace,MakeKeyWord(theClassName,0) ,thetypeAttributes);
		}
//制作成员节点		
		public void MakeMember(XmlNode myNode,int CurrentIndex)
		{
			// All five child elements must exist, since SelectSingleNode returns null for a
			// missing one. Unlike the overload MakeNode calls, this one substitutes VALUE at row 0
			// rather than CurrentIndex.
			string theVar =myNode.SelectSingleNode("VAR").InnerText;
			string theAttrible =myNode.SelectSingleNode("ATTRIBLE").InnerText;
			string theType = myNode.SelectSingleNode("TYPE").InnerText;
			string theValue = myNode.SelectSingleNode("VALUE").InnerText;
			string theDescription =myNode.SelectSingleNode("DESCRIPTION").InnerText;
			myGenerator.AddMember(MakeKeyWord(theVar, CurrentIndex),GetAttributes(theAttrible),theType,MakeKeyWord(theValue,0,theType),MakeKeyWord(theDescription,CurrentIndex));
		}

		public void MakeMember(XmlNode myNode,int CurrentIndex ,string RegionStatus,string RegionDescript)
		{
			string theVar =myNode.SelectSingleNode("VAR").InnerText;
			string theAttrible =myNode.SelectSingleNode("ATTRIBLE").InnerText;
			string theType = myNode.SelectSingleNode("TYPE").InnerText;
			string theValue = myNode.SelectSingleNode("VALUE").InnerText;
			string theDescription =myNode.SelectSingleNode("DESCRIPTION").InnerText;
			// VALUE is converted according to TYPE through the typed MakeKeyWord, and VAR and
			// DESCRIPTION are substituted at the loop's row index.
			myGenerator.AddMember(MakeKeyWord(theVar, CurrentIndex),GetAttributes(theAttrible),theType,MakeKeyWord(theValue,CurrentIndex,theType),MakeKeyWord(theDescription,CurrentIndex),RegionStatus,RegionDescript);
		}
//制作循环节
		public void MakeFor(XmlNode myNode)
		{
			XmlNodeList Nodes =myNode.SelectSingleNode("CONFIG").SelectNodes("add");
			int theStep = 1;
			int UBORD = 0 ;
			foreach(XmlElement eleNode in Nodes)
			{
				switch(eleNode.GetAttribute("key"))
				{
					case "UBORD":
						// UBORD is substituted, so @@LENFIELD gives the row count, while STEP is
						// parsed as written. With 3 rows and STEP 1, the body runs at z = 0, 1, 2.
						UBORD = Int32.Parse(MakeKeyWord(eleNode.GetAttribute("value"),0));
						break;
					case "STEP":
						theStep = Int32.Parse(eleNode.GetAttribute("value"));
						break;
				}
			}
				
			// z advances by STEP, so STEP must be above zero for the loop to end; a missing STEP
			// counts as 1. A missing UBORD leaves 0, and nothing is emitted.
			for(int z = 0 ; z < UBORD ; z = z + theStep)
			{
				// The body is every sibling after CONFIG, rebuilt on each pass with z as the row
				// index, so @@FIELD names a different field each time.
				for(XmlNode theNode = myNode.SelectSingleNode("CONFIG").NextSibling ; theNode != null;theNode = theNode.NextSibling)
				{
					MakeNode(theNode,z);
				}
			}
		}

		/// <summary>
		/// 为方法建立的循环结点
		/// </summary>
		/// <param name="myNode"></param>
		/// <param name="paramMethod"></param>
		public void MakeFor(XmlNode myNode,CodeMemberMethod paramMethod)
		{
			XmlNodeList Nodes =myNode.SelectSingleNode("CONFIG").SelectNodes("add");
			int theStep = 1;
			int UBORD = 0 ;
			foreach(XmlElement eleNode in Nodes)
			{
				switch(eleNode.GetAttribute("key"))
				{
					case "UBORD":
						UBORD = Int32.Parse(MakeKeyWord(eleNode.GetAttribute("value"),0));
						break;
					case "STEP":
						theStep = Int32.Parse(eleNode.GetAttribute("value"));
						break;
				}
			}
				
			// Bounds work as in the top-level loop, but body nodes go to the method overload of
			// MakeNode and add statements to paramMethod.
			for(int z = 0 ; z < UBORD ; z = z + theStep)
			{
				for(XmlNode theNode = myNode.SelectSingleNode("CONFIG").NextSibling ; theNode != null;theNode = theNode.NextSibling)
				{
					MakeNode(theNode,z,paramMethod);
				}
			}
		}

		
//制作方法节点
		public void MakeMethod(XmlNode myNode)
		{
			XmlNodeList Nodes =myNode.SelectSingleNode("CONFIG").SelectNodes("add");
			string theName = string.Empty;
			MemberAttributes theAttrible = MemberAttributes.Public;
            string theReturn = string.Empty;
			string theDescription = string.Empty;

			Hashtable theParams = new Hashtable();
			foreach(XmlElement eleNode in Nodes)
			{
				switch(eleNode.GetAttribute("key"))
				{
					case "NAME":
						theName = MakeKeyWord(eleNode.GetAttribute("value"),0);
						break;
					case "ATTRIBLE":
						theAttrible = GetAttributes(eleNode.GetAttribute("value"));
						break;
					case "RETURNTYPE":
						theReturn = eleNode.GetAttribute("value");
						break;
					case "DESCRIPTION":
							theDescription = MakeKeyWord(eleNode.GetAttribute("value"),0);
						break;
					case "PARAM":
						// Parameters are keyed by their substituted name, so two PARAM entries
						// with the same name make Hashtable.Add throw. A Hashtable does not keep
						// the order in which the entries appear.
						theParams.Add(MakeKeyWord(eleNode.GetAttribute("value"),0),eleNode.GetAttribute("Type"));
						break;
				}
			}
			// The method is created before its body so body nodes can add to it, and it joins the
			// class only once the body is built.
			CodeMemberMethod theMethod = myGenerator.SetMothend(theName,theAttrible,theReturn,theDescription,theParams);

			// The walk starts at the first child, CONFIG included, which the method overload of
			// MakeNode skips by name. Body nodes use row index 0 unless they sit inside a loop.
			for(XmlNode method = myNode.ChildNodes[0] ; method != null ; method = method.NextSibling)
			{
				this.MakeNode(method,0,theMethod);
			}
			myGenerator.AddMothend(theMethod);
		}
		public void MakeExpression(XmlNode myNode ,int CurrentIndex ,CodeMemberMethod paramMethod)
		{
			string theVar =myNode.SelectSingleNode("VAR").InnerText;
			string theType = myNode.SelectSingleNode("TYPE").InnerText;
			string theValue = myNode.SelectSingleNode("VALUE").InnerText;
			// VAR is substituted as text; VALUE is converted according to TYPE.
			myGenerator.AddExpression(paramMethod,MakeKeyWord(theVar,CurrentIndex),MakeKeyWord(theValue,CurrentIndex,theType));
		}
		public  void MakeContents(XmlNode myNode ,int CurrentIndex ,CodeMemberMethod paramMethod)
		{
			// Every child is cast to XmlElement, so a comment or text node here throws
			// InvalidCastException. Nested nodes are built with the same row index CurrentIndex.
			XmlElement eleChild = (XmlElement)myNode.ChildNodes[0];
			ArrayList array = new ArrayList();
			for( ; eleChild != null; eleChild = (XmlElement)eleChild.NextSibling)
			{
				if(eleChild.Name == "add")
				{
					switch(eleChild.GetAttribute("key"))
					{
						case "CONTENT":
							// Each CONTENT entry is sent on its own: the list is cleared and then
							// holds one substituted line for each AddContent call.
							array.Clear();
							array.Add(MakeKeyWord(eleChild.GetAttribute("value"),CurrentIndex));
							myGenerator.AddContent(paramMethod,array);
							break;
					}
				}
				else
				{
					this.MakeNode(eleChild,CurrentIndex,paramMethod);
				}
			}
		}

/////////////////////////////////////////
		public MemberAttributes GetAttributes(String strAttributes)
		{
			// Entries are split on commas without trimming, so "Public, Static" yields " Static",
			// which matches nothing and maps to Public. A value with no non-empty entry leaves the
			// array empty, and theAttributes[0] throws IndexOutOfRangeException.
			String[] theAttributes = strAttributes.Split(new  Char[] {','}, StringSplitOptions.RemoveEmptyEntries);
			MemberAttributes theMemberAttributes = GetAttribute(theAttributes[0] );
			for(int i = 1 ; i < theAttributes.Length; i ++)
			{
				// Flags are combined with bitwise OR, so Public,Static gives
				// MemberAttributes.Public | MemberAttributes.Static.
				theMemberAttributes |= GetAttribute(theAttributes[i]);
			}
			return theMemberAttributes;
		}


		public MemberAttributes GetAttribute(String strAttributes)
		{
			// Matching ignores case, and an unknown name falls back to Public.
			switch(strAttributes.ToUpper())
			{
				case "PUBLIC":
					return MemberAttributes.Public;
				case "PRIVATE":
					return MemberAttributes.Private;
				case "STATIC":
					return MemberAttributes.Static;
			}
			return MemberAttributes.Public;
		}

		public TypeAttributes GetAttributesForTypeAttributes(String strAttributes)
		{
			// Splitting and combining follow the same rules as GetAttributes, but over
			// TypeAttributes.
			String[] theAttributes = strAttributes.Split(new  Char[] {','}, StringSplitOptions.RemoveEmptyEntries);  
			TypeAttributes theMemberAttributes = GetAttributesForTypeAttribute(theAttributes[0] );
			for(int i = 1 ; i < theAttributes.Length; i ++)
			{
				theMemberAttributes |= GetAttributesForTypeAttribute(theAttributes[i]);
			}
			return theMemberAttributes;
		}
		public TypeAttributes GetAttributesForTypeAttribute(String strAttributes)
		{
			switch(strAttributes.ToUpper())
			{
				case "PUBLIC":
					return TypeAttributes.Public;
				case "ABSTRACT":
                    return TypeAttributes.Abstract;
				case "INTERFACE":
					// ClassSemanticsMask has the same value as TypeAttributes.Interface.
					return TypeAttributes.ClassSemanticsMask;
			}
			return TypeAttributes.Public;
		}

		
/////////////////////////////////////
		public object MakeKeyWord(string paramWord,int CurrentIndex,string paramType)
		{
			// Any TYPE other than exactly System.String skips substitution and is converted. A
			// TYPE of String therefore reaches ConvertType as System.String, and any @@ text in it
			// stays unreplaced.
			if(paramType != "System.String")
			{
				return ConvertType(paramWord,paramType);
			}
			foreach(DictionaryEntry de in this.KeyWords)
			{
				if(de.Value.ToString().ToUpper()=="ARRAY")
				{
					if(de.Key.ToString().ToUpper()=="@@FIELD")
					{
						// Rows[CurrentIndex] is read whenever this entry is met, whether or not
						// the word holds the placeholder. CurrentIndex must therefore be a valid
						// row, and a table with no rows makes every call throw.
						paramWord = paramWord.Replace(de.Key.ToString(),this.Fields.Rows[CurrentIndex]["字段名"].ToString());
					}

					if(de.Key.ToString().ToUpper()=="@@DESFIELD")
					{
						paramWord = paramWord.Replace(de.Key.ToString(),this.Fields.Rows[CurrentIndex]["字段说明"].ToString());
					}
				}
				else
				{
					if(de.Key.ToString().ToUpper()=="@@LENFIELD")
					{
						paramWord = paramWord.Replace(de.Key.ToString(),this.Fields.Rows.Count.ToString());
					}

					if(de.Key.ToString().ToUpper()=="@@TABLENAME")
					{
						// This overload uses the table name passed to the constructor and has no
						// case for @@KeyField or @@DATETIME.
						paramWord = paramWord.Replace(de.Key.ToString(),this.TableName);
					}
				}
			}
			return paramWord;
		}

		public string MakeKeyWord(string paramWord ,int CurrentIndex)
		{
			// Replace is case-sensitive and uses the key as stored, so only @@KeyField in exactly
			// that casing is replaced, even though the switch compares upper case.
			foreach(DictionaryEntry de in this.KeyWords)
			{
				if(de.Value.ToString().ToUpper()=="ARRAY")
				{
					if(de.Key.ToString().ToUpper()=="@@FIELD")
					{
						paramWord = paramWord.Replace(de.Key.ToString(),this.Fields.Rows[CurrentIndex]["字段名"].ToString());
					}

					if(de.Key.ToString().ToUpper()=="@@DESFIELD")
					{
						paramWord = paramWord.Replace(de.Key.ToString(),this.Fields.Rows[CurrentIndex]["字段说明"].ToString());
					}
				}
				else
				{
					switch(de.Key.ToString().ToUpper())
					{
						case "@@LENFIELD":
							paramWord = paramWord.Replace(de.Key.ToString(),this.Fields.Rows.Count.ToString());
							break;
						case "@@TABLENAME":
							// Uses the DataTable's own TableName, which can differ from the table
							// name given to the constructor.
							paramWord = paramWord.Replace(de.Key.ToString(),this.Fields.TableName);
							break;
						case "@@KEYFIELD":
							paramWord = paramWord.Replace(de.Key.ToString(),this.KeyField);
							break;
						case "@@DATETIME":
							// Replaced with the current local date in year-month-day form.
							paramWord = paramWord.Replace(de.Key.ToString(),System.DateTime.Now.ToString("yyyy-MM-dd"));
							break;
					}

				}
			}
			return paramWord;

		}

		public void LoadKeyWords()
		{
			// Adding a key twice throws, so this runs only once, from the constructor.
			KeyWords.Add("@@LENFIELD","VAR");
			KeyWords.Add("@@FIELD","ARRAY");
			KeyWords.Add("@@DESFIELD","ARRAY");
			KeyWords.Add("@@TABLENAME","VAR");
			KeyWords.Add("@@KeyField","VAR");
			KeyWords.Add("@@DATETIME","VAR");
		}
		public object ConvertType(string paramValue,string paramType)
		{
			// The type name is System. plus TYPE, so TYPE must be a short name such as Int32.
			// System.Int32 would become System.System.Int32, GetType would return null, and
			// ChangeType would throw ArgumentNullException. Parsing follows the current culture.
			return Convert.ChangeType(paramValue,System.Type.GetType("System."+paramType));
		}
	}

}
