/*
 * Builds C# source with CodeDom and writes it to a StreamWriter that the caller supplies. Using
 * text collects in StrUsing and reaches the writer as soon as AddUsing runs. AddClass creates one
 * namespace holding one class; AddMember, AddMothend, AddExpression and AddContent fill it, and
 * Generate writes it out. codeNamespace and codeTypeDeclaration are shared state set only by
 * AddClass, so AddClass must come before any member call or Generate. Calling AddUsing before
 * Generate puts the using text ahead of the namespace, and the writer is neither flushed nor
 * closed here.
 */
using System;
using System.IO;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Reflection;
using Microsoft.CSharp;
using System.Collections;

namespace WinAutoCode.BULayer
{
    /// <summary>
    /// CodeGenerator 的摘要说明。
    /// </summary>
    public class CodeGenerator
    {
        /// <summary>
        /// Created in the constructor and used here only to obtain codeGenerator.
        /// </summary>
        public CSharpCodeProvider provider = null;
        /// <summary>
        /// Bound to codeWriter, and every generate call below also passes that same writer, so all
        /// output lands in one stream.
        /// </summary>
        private ICodeGenerator codeGenerator = null;// 用于代码生成器
        /// <summary>
        /// No option is set on it, so the generator's default indentation and brace style apply to
        /// everything written.
        /// </summary>
        private CodeGeneratorOptions codeGeneratorOptions = null;// 代码生成器的选项
        private StreamWriter codeWriter = null;

        /// <summary>
        /// Accumulates raw using text until AddUsing writes it; it is never cleared, so a second
        /// AddUsing writes all earlier text again.
        /// </summary>
        public string StrUsing = string.Empty;
        /// <summary>
        /// The writer stays owned by the caller, who must flush or close it after Generate to get
        /// the text on disk.
        /// </summary>
        public CodeGenerator(StreamWriter paramCodeWriter)
        {
            provider = new CSharpCodeProvider();
            codeWriter = paramCodeWriter;
            codeGenerator = provider.CreateGenerator(codeWriter);
            codeGeneratorOptions = new CodeGeneratorOptions();
        }

        #region public void SetUsingAtferUsing(string paramUsing)
        /// <summary>
        /// 添加 using 语句 (自动加上 using 和分号)
        /// </summary>
        /// <param name="paramUsing"></param>
        public void SetUsingAtferUsing(string paramUsing)
        {
            // Example: "System.Data" appends " using System.Data;\n", with a leading space and a
            // newline.
            StrUsing = StrUsing + " using " + paramUsing + ";\n";
        }

        #endregion
        #region public void SetUsing(string paramUsing)
        /// <summary>
        /// 添加 using 语句 (原样加入)
        /// </summary>
        /// <param name="paramUsing"></param>
        public void SetUsing(string paramUsing)
        {
            // Appended verbatim plus a newline, so the caller must supply the keyword and the
            // semicolon.
            StrUsing = StrUsing + paramUsing + "\n";
        }

        #endregion

        public void AddUsing()
        {
            // A snippet unit's text is emitted unchanged, and it is written at this call, not at
            // Generate.
            CodeSnippetCompileUnit mySnippet = new CodeSnippetCompileUnit(StrUsing);
            codeGenerator.GenerateCodeFromCompileUnit(mySnippet, codeWriter, codeGeneratorOptions);
        }

        #region public void AddClass(string paramNameSpace,string paramClassName,TypeAttributes paramAttributes)
        /// <summary>
        /// 添加 namespace 及类
        /// </summary>
        /// <param name="paramNameSpace"></param>
        /// <param name="paramClassName"></param>
        public void AddClass(string paramNameSpace, string paramClassName, TypeAttributes paramAttributes)
        {
            // Replaces any earlier namespace and class, so members added before this call are
            // dropped unless Generate already wrote them.
            codeNamespace = new CodeNamespace(paramNameSpace);
            codeTypeDeclaration = new CodeTypeDeclaration();
            codeTypeDeclaration.Name = paramClassName;
            codeTypeDeclaration.IsClass = true;
            codeTypeDeclaration.TypeAttributes = paramAttributes;//属性
            codeNamespace.Types.Add(codeTypeDeclaration);
        }

        #endregion
        #region  public void AddMember(string paramMemberName,
        /// <summary>
        /// Adds one initialized field with a doc comment; it throws NullReferenceException if
        /// AddClass has not run, because codeTypeDeclaration is still null.
        /// </summary>
        public void AddMember(string paramMemberName,
            MemberAttributes paramAttributes,
            string paramType,
            object paramValue,
            string paramDescription)
        {
            CodeMemberField myField = new CodeMemberField();
            myField.Name = paramMemberName;
            myField.Attributes = paramAttributes;
            myField.Type = new CodeTypeReference(paramType);
            // The value becomes a literal; for example ("Count", ..., 0, ...) yields an
            // initializer "= 0", and a null value yields "= null".
            myField.InitExpression = new CodePrimitiveExpression(paramValue);
            // With the doc flag set, these three comments come out as /// lines that wrap
            // paramDescription in summary tags.
            myField.Comments.Add(new CodeCommentStatement("<summary>", true));
            myField.Comments.Add(new CodeCommentStatement(paramDescription, true));
            myField.Comments.Add(new CodeCommentStatement("</summary>", true));
            codeTypeDeclaration.Members.Add(myField);
        }

        /// <summary>
        /// 添加成员变量
        /// </summary>
        /// <param name="paramMemberName"></param>
        /// <param name="paramAttributes"></param>
        /// <param name="paramType"></param>
        /// <param name="paramValue"></param>
        /// <param name="paramDescription"></param>
        public void AddMember(string paramMemberName, MemberAttributes paramAttributes, string paramType, object paramValue, string paramDescription, string RegionStatus, string RegionDescript)
        {
            CodeMemberField myField = new CodeMemberField();
            myField.Name = paramMemberName;
            myField.Attributes = paramAttributes;
            myField.Type = new CodeTypeReference(paramType);
            myField.InitExpression = new CodePrimitiveExpression(paramValue);
            myField.Comments.Add(new CodeCommentStatement("<summary>", true));
            myField.Comments.Add(new CodeCommentStatement(paramDescription, true));
            myField.Comments.Add(new CodeCommentStatement("</summary>", true));
            // The region directive must be attached before the field is added so it is written
            // with the field.
            this.AddRegionForMember(myField, RegionStatus, RegionDescript);
            codeTypeDeclaration.Members.Add(myField);
        }

        #endregion

        #region public void AddMothend()
        /// <summary>
        /// 添加方法
        /// </summary>
        /// <param name="paramName"></param>
        /// <param name="paramType"></param>
        /// <param name="paramParameters"></param>
        public void AddMothend(string paramName, MemberAttributes paramAttributes, string paramType, string paramDescription, Hashtable paramParameters, string[] paramContent)
        {
            // Builds a method and adds it in one step; AddClass must have run first.
            CodeMemberMethod myMothend = new CodeMemberMethod();
            myMothend.Name = paramName;
            myMothend.Attributes = paramAttributes;
            // Unlike SetMothend, an empty paramType is not checked here.
            myMothend.ReturnType = new CodeTypeReference(paramType);
            myMothend.Comments.Add(new CodeCommentStatement("<summary>", true));
            myMothend.Comments.Add(new CodeCommentStatement(paramDescription, true));
            // Each key is a parameter name and each value its type name; Hashtable enumeration
            // order, not insertion order, decides the parameter order.
            foreach (DictionaryEntry de in paramParameters)
            {
                myMothend.Parameters.Add(new CodeParameterDeclarationExpression(de.Value.ToString(), de.Key.ToString()));
                // The name doubles as the param text, and these lines come before the closing
                // summary line, so they sit inside the summary block.
                myMothend.Comments.Add(new CodeCommentStatement("<param name=\"" + de.Key.ToString() + "\">" + de.Key.ToString() + "</param>", true));
            }
            myMothend.Comments.Add(new CodeCommentStatement("</summary>", true));
            for (int i = 0; i < paramContent.Length; i++)
            {
                // Each string becomes an expression statement whose text is written as one line of
                // the method body.
                myMothend.Statements.Add(new CodeVariableReferenceExpression(paramContent[i]));
            }
            codeTypeDeclaration.Members.Add(myMothend);
        }

        /// <summary>
        /// 设置方法
        /// </summary>
        /// <param name="paramName"></param>
        /// <param name="paramAttributes"></param>
        /// <param name="paramType"></param>
        /// <param name="paramDescription"></param>
        /// <param name="paramParameters"></param>
        /// <returns></returns>
        public CodeMemberMethod SetMothend(string paramName, MemberAttributes paramAttributes, string paramType, string paramDescription, Hashtable paramParameters)
        {
            // Builds a method without adding it, so the caller can add statements through
            // AddExpression or AddContent and then pass it to AddMothend(CodeMemberMethod).
            CodeMemberMethod myMothend = new CodeMemberMethod();
            myMothend.Name = paramName;
            myMothend.Attributes = paramAttributes;
            // An empty type keeps CodeMemberMethod's default void return type, and a null type
            // throws on Length.
            if (paramType.Length > 0)
            {
                myMothend.ReturnType = new CodeTypeReference(paramType);
            }
            myMothend.Comments.Add(new CodeCommentStatement("<summary>", true));
            myMothend.Comments.Add(new CodeCommentStatement(paramDescription, true));
            foreach (DictionaryEntry de in paramParameters)
            {
                myMothend.Parameters.Add(new CodeParameterDeclarationExpression(de.Value.ToString(), de.Key.ToString()));
                myMothend.Comments.Add(new CodeCommentStatement("<param name=\"" + de.Key.ToString() + "\">" + de.Key.ToString() + "</param>", true));
            }
            myMothend.Comments.Add(new CodeCommentStatement("</summary>", true));
            return myMothend;
        }
        /// <summary>
        /// 重载添加方法
        /// </summary>
        /// <param name="paramcodeMemberMethod"></param>
        public void AddMothend(CodeMemberMethod paramcodeMemberMethod)
        {
            // Adds a method prepared through SetMothend; AddClass must have run first.
            codeTypeDeclaration.Members.Add(paramcodeMemberMethod);
        }

        #endregion

        #region AddExpression(CodeMemberMethod paramMethod,string paramVar,object value)
        /// <summary>
        /// 添加表达式
        /// </summary>
        /// <param name="paramMethod"></param>
        /// <param name="paramVar"></param>
        /// <param name="value"></param>
        public void AddExpression(CodeMemberMethod paramMethod, string paramVar, System.Object value)
        {
            // Example: AddExpression(m, "Count", 5) adds the statement this.Count = 5; to m.
            CodeStatement statement = new CodeAssignStatement(
                new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), paramVar),
                new CodePrimitiveExpression(value));
            paramMethod.Statements.Add(statement);
        }

        #endregion

        #region  public void AddContent
        /// <summary>
        /// 添加变量定义
        /// </summary>
        /// <param name="paramMethod"></param>
        /// <param name="paramContent"></param>
        public void AddContent(CodeMemberMethod paramMethod, ArrayList paramContent)
        {
            for (int i = 0; i < paramContent.Count; i++)
            {
                // Each item's ToString text becomes one body line, in list order; a null item
                // throws.
                paramMethod.Statements.Add(new CodeVariableReferenceExpression(paramContent[i].ToString()));
            }
        }

        #endregion

        #region public void AddRegionForMember(CodeMemberField myField, string paramStatus, string paramDescription)
        public void AddRegionForMember(CodeMemberField myField, string paramStatus, string paramDescription)
        {
            // The status is matched case-insensitively, so "start" and "Start" both work; any
            // other value adds nothing, and a null value throws.
            if (paramStatus.ToUpper() == "START")
            {
                // Written before the field, with paramDescription as the region title.
                myField.StartDirectives.Add(new CodeRegionDirective(CodeRegionMode.Start, paramDescription));
            }
            else if (paramStatus.ToUpper() == "END")
            {
                // Written after the field; paired with an earlier "START" field, it closes that
                // region.
                myField.EndDirectives.Add(new CodeRegionDirective(CodeRegionMode.End, string.Empty));
            }
        }

        #endregion

        #region public void Generate()
        /// <summary>
        /// 生成代码
        /// </summary>
        public void Generate()
        {
            // Writes the namespace with its one class; if AddUsing ran first, this output follows
            // the using text.
            codeGenerator.GenerateCodeFromNamespace(
                codeNamespace,
                codeWriter,
                codeGeneratorOptions);
        }

        #endregion

        /// <summary>
        /// Set only by AddClass; Generate writes it.
        /// </summary>
        private CodeNamespace codeNamespace = null; //用于限定可以找到指定源的范围
        /// <summary>
        /// Set only by AddClass; every member-adding method writes into it.
        /// </summary>
        private CodeTypeDeclaration codeTypeDeclaration = null;//代码类型的声明
    }
}
