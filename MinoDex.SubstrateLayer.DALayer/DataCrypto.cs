/*
 * Encrypts and decrypts strings with Rijndael and exchanges the ciphertext as Base64. The Key
 * string and a fixed IV string are turned into byte arrays of the sizes the algorithm expects.
 * Neither method throws on failure; each returns a fixed error text instead, which callers such as
 * BaseConfig compare against.
 */
using System;
using System.Security.Cryptography;
using System.IO;
using System.Text;

namespace MinoDex.SubstrateLayer.DALayer
{
	/// <summary>
	/// DataCrypto 的摘要说明。
	/// </summary>
	public class DataCrypto
	{
		private SymmetricAlgorithm mobjCryptoService;
		public string Key="<ENCRYPTION_KEY>";
		private string sTemp="<ENCRYPTION_IV>";
		public  DataCrypto()
		{
			this.mobjCryptoService=new RijndaelManaged();
		}
		//创建加密用的密钥
		private byte[] GetLegalKey()
		{
			string sTemp=this.Key;
			// GenerateKey only serves to learn the key size. The generated bytes are replaced by
			// the Key string, padded with spaces or cut to that many characters and encoded as
			// ASCII. A 3-character Key becomes those 3 bytes plus 29 spaces for the default
			// 32-byte key.
			this.mobjCryptoService.GenerateKey();
			byte[] bytTemp=this.mobjCryptoService.Key;
			int KeyLength=bytTemp.Length;
			if (sTemp.Length>KeyLength)
				sTemp=sTemp.Substring(0,KeyLength);
			else if (sTemp.Length<KeyLength)
				sTemp=sTemp.PadRight(KeyLength,' ');
			//返回密钥字节数组     
			return ASCIIEncoding.ASCII.GetBytes(sTemp);
		}
		//创建加密用的初始化向量IV
		private byte[] GetLegalIV()
		{   
			this.mobjCryptoService.GenerateIV();
			byte[] bytTemp= mobjCryptoService.IV;
			int IVLength=bytTemp.Length;
			// This rewrites the sTemp field itself, so the padded IV string persists for later
			// calls on the same instance.
			if (this.sTemp.Length>IVLength)
				this.sTemp=sTemp.Substring(0,IVLength);
			else if (sTemp.Length<IVLength)
				this.sTemp=sTemp.PadRight(IVLength,' ');
			//返回初始化向量字节数组     
			return ASCIIEncoding.ASCII.GetBytes(sTemp);
		}

		//加密函数
		public string Encrypto(string Source)
		{
			String returnstr=String.Empty;
			try
			{
				//申明字节数组，用于存放要加密的字符串的字节数组
				byte[] bytIn = UTF8Encoding.UTF8.GetBytes(Source);
				//创建内存流
				MemoryStream ms=new MemoryStream();
				//将Key和IC属性设为有效的值
				mobjCryptoService.Key=GetLegalKey();
				mobjCryptoService.IV=GetLegalIV();

				//创建加密流      
				ICryptoTransform encrypto=mobjCryptoService.CreateEncryptor();
				CryptoStream cs=new CryptoStream(ms,encrypto,CryptoStreamMode.Write);
				cs.Write(bytIn, 0, bytIn.Length);
				cs.FlushFinalBlock();
				ms.Close();
				//从内存中直接获得加密后的字符串
				byte[] bytOut=ms.ToArray();
				returnstr=Convert.ToBase64String(bytOut);
			}
			catch(Exception e)
			{
				returnstr="连接字符串有误!";
			}
			return returnstr;
		}

		//解密函数
		public String Decrypto(String Source)
		{
			String returnstr=String.Empty;
			try{
				byte[] Base64Out=Convert.FromBase64String(Source);
				MemoryStream msout=new MemoryStream (Base64Out,0,Base64Out.Length);
				mobjCryptoService.Key=GetLegalKey();
				mobjCryptoService.IV=GetLegalIV();
				ICryptoTransform fromEncrypto=mobjCryptoService.CreateDecryptor();
				CryptoStream csout=new CryptoStream(msout,fromEncrypto,CryptoStreamMode.Read );
				StreamReader sr=new StreamReader(csout);
				returnstr=sr.ReadToEnd();
			}
			catch(Exception e)
			{
				returnstr="连接字符串错误!";
			}
			return returnstr;
		}
	}
}
