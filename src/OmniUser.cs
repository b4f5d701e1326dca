/*
 * Fetches string results for a login from a remote user service in two WCF calls. getPassport
 * reads a stored credential from the current user's registry. getAdressPoint sends it with the
 * login to a general service, gets back an encrypted, Base64 endpoint address for _version, and
 * decrypts it with the key and IV given at construction. ProcessData then calls the user service
 * at that address with the same credentials and mode. Failures do not throw: each one adds a
 * message to Errors and a negative code to ErrorCodes, then returns null or an error array.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using ZenbeRel.User.WIN.Client.OmniGeneralService;
using ZenbeRel.User.WIN.Client.OmniUserService;
using System.Linq;
using System.Security.Cryptography;
using System.IO;
using Microsoft.Win32;

namespace ZenbeRel.User.WIN.Client
{
	public class OmniUser:IOmniUser,IDisposable 
	{
		public OmniUser() {     }
		/// <summary>
		/// key and iv are read as ASCII bytes for DES in decryptIt, so each should be 8 characters;
		/// the parameterless constructor leaves them null and _version at -1.
		/// </summary>
		public OmniUser(Int32 version, string key, string iv)
		{
			_version = version;
			_key = key;
			_iv = iv;
		}

		#region IDisposable Implementation

		private bool disposed = false;

		/// <summary>
		/// Holds no resources; the flag only makes repeated calls return early.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposed)
				return;

			disposed = true;
		}

		~OmniUser()
		{
			Dispose(false);
		}

		public void Dispose()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}

		#endregion

		Int32 _version = -1;

		string _key;
		string _iv;

		/// <summary>
		/// Errors and ErrorCodes grow in step, one entry each per failure; both stay null until
		/// getPassport runs.
		/// </summary>
		public IList<string> Errors { get; private set; }
		public IList<Int32> ErrorCodes { get; private set; }

		static string m_explorerDir;
		/// <summary>
		/// Reads CurVer under the HKLM key name, then Path under name\CurVer, and ends a non-empty
		/// path with a backslash, so "C:\Tools" becomes "C:\Tools\" while "C:\Tools\" is unchanged.
		/// </summary>
		static string GetPathFromRegistry(string name)
		{
			string s = name;
			string ver = (string)Registry.LocalMachine.OpenSubKey(s).GetValue("CurVer");
			s = s + "\\" + ver;

			string path = (string)Registry.LocalMachine.OpenSubKey(s).GetValue("Path");

			if (path != null && path.Length > 0)
			{
				if (path.Substring(path.Length - 1).CompareTo("\\") != 0)
				{
					path = path + '\\';
				}
			}
			return path;
		}



		string getUTest()
		{
			ZenbeRel.User.WIN.Client.Properties.Settings c = new ZenbeRel.User.WIN.Client.Properties.Settings();
			return string.Format("{0}{1}", c.omni.ToLower(), c.web.ToLower());
		}
		string getTest()
		{
			ZenbeRel.User.WIN.Client.Properties.Settings c = new ZenbeRel.User.WIN.Client.Properties.Settings();
			// The current year is appended as a plain decimal number.
			return string.Format("{0}{1}{2}{3:D}", c.SLE, c.SDS, c.HCS, DateTime.Today.Year);

		}
		/// <summary>
		/// Base64-decodes the text and DES-decrypts it with the library defaults of CBC mode and
		/// PKCS7 padding, then reads the plaintext back through a StreamReader.
		/// </summary>
		string decryptIt(string toDecrypt)
		{
			byte[] data = Convert.FromBase64String(toDecrypt);
			byte[] key = System.Text.Encoding.ASCII.GetBytes(_key);
			byte[] iv = System.Text.Encoding.ASCII.GetBytes(_iv);

			MemoryStream mStream = new MemoryStream(data.Length);
			DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
			CryptoStream cs = new CryptoStream(mStream, cryptoProvider.CreateDecryptor(key, iv), CryptoStreamMode.Read);

			mStream.Write(data, 0, data.Length);
			// Rewinds after writing, because otherwise the CryptoStream would start reading at the
			// end and return an empty string.
			mStream.Position = 0;
			// Read the stream back decrypted.
			string decryptedFromStream = new StreamReader(cs).ReadToEnd();
			cs.Close();

			return decryptedFromStream;
		}

		/// <summary>
		/// Creates new Errors and ErrorCodes lists, so it must run before getAdressPoint, which
		/// adds to them; returns the unnamed value of the HKCU key as ASCII, or empty when that
		/// value is missing or not binary.
		/// </summary>
		string getPassport()
		{
			Errors = new List<string>();
			ErrorCodes = new List<int>();

			System.Text.Encoding encoding = System.Text.Encoding.ASCII;
			string sPassport = string.Empty;

			byte[] bPassport = null;
			try
			{
				RegistryKey reg;
				// When the key is missing, reg is null and the exception is caught below with code
				// -1.
				reg = Registry.CurrentUser.OpenSubKey(m_passportKey);
				bPassport = reg.GetValue("") as byte[];
				reg.Close();
				if (bPassport != null && bPassport.Length > 0)
				{
					sPassport = encoding.GetString(bPassport);

				}

				return sPassport;
			}
			catch (Exception ex)
			{
				Errors.Add(ex.Message);
				ErrorCodes.Add(-1);
			}

			return string.Empty;
		}


		/// <summary>
		/// Returns null on a communication failure (code -2), {"-100", message} when the service
		/// answers empty, or a single element holding the decrypted address; callers tell these
		/// cases apart by length.
		/// </summary>
		string[] getAdressPoint(string login, string passport)
		{
			string[] ret = null;
			OmniGeneralService.OmniGeneralClient client_GeneralService = null;

			string encryptedAddress = string.Empty;


			WSHttpBinding binding;
			System.ServiceModel.EndpointAddress address;

			try
			{
				// The password travels as username credentials in the message over HTTPS, so the
				// transport itself needs no client credential.
				binding = new WSHttpBinding(SecurityMode.TransportWithMessageCredential);
				binding.Security.Message.ClientCredentialType = MessageCredentialType.UserName;
															  
				binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
				
				binding.Security.Mode = SecurityMode.TransportWithMessageCredential;
				address = new System.ServiceModel.EndpointAddress(new ZenbeRel.User.WIN.Client.Properties.Settings().OmniGeneralAddress);
				client_GeneralService = new OmniGeneralService.OmniGeneralClient(binding, address);


				client_GeneralService.ClientCredentials.UserName.UserName = login;
				client_GeneralService.ClientCredentials.UserName.Password = passport;

				client_GeneralService.Open();
				encryptedAddress = client_GeneralService.GetData(_version);
				// Close is called only on an open channel, because closing a faulted one would
				// throw.
				if (client_GeneralService.State == CommunicationState.Opened)
				{
					client_GeneralService.Close();
				}

			}
			catch (Exception ex)
			{
				Errors.Add(ex.Message);
				ErrorCodes.Add(-2);
				return ret;
			}

			if (string.IsNullOrEmpty(encryptedAddress))
			{
				System.Text.StringBuilder message = new System.Text.StringBuilder("Update of the ZenbeRel Explorer is required.");
				message.AppendLine("");
				message.AppendLine("Visit www.vendor.example/updates.htm for more information");

				Errors.Add(message.ToString());
				ErrorCodes.Add(-100);
				ret = new string[2];
				ret[0] = "-100";
				ret[1] = message.ToString();

				return ret;
			}

			ret = new string[1];
			ret[0] = decryptIt(encryptedAddress);
			return ret;
		}

		public string[] ProcessData(string login, int mode)
		{
			string[] ret = null;
			string passport = getPassport();
			OmniUserServiceClient client_UserService = null;

			ret = getAdressPoint(login, passport);

			// Only a one-element result carries an address; null or the -100 pair goes back to the
			// caller as is.
			if (ret == null || ret.Count() != 1)
				return ret;

			////////////////  This is for HTTPS with TransportWithMessageCredential Options  /////////////
			WSHttpBinding binding = null;
			System.ServiceModel.EndpointAddress address = null;

			try
			{
				binding = new WSHttpBinding(SecurityMode.TransportWithMessageCredential);
				binding.Security.Message.ClientCredentialType = MessageCredentialType.UserName;
				binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
				binding.Security.Mode = SecurityMode.TransportWithMessageCredential;
				// A malformed address throws here and ends with code -2 and null, not with the
				// error pair.
				address = new System.ServiceModel.EndpointAddress(ret[0]);
				client_UserService = new OmniUserServiceClient(binding, address);

				client_UserService.ClientCredentials.UserName.UserName = login;
				client_UserService.ClientCredentials.UserName.Password = passport;

			}
			catch (Exception ex)
			{
				Errors.Add(ex.Message);

				ErrorCodes.Add(-2);
				return null;
			}

			////////////////  Finish  HTTPS with TransportWithMessageCredential Options  /////////////
			if (client_UserService == null)
			{
				Errors.Add("Null Client");
				ErrorCodes.Add(-3);
				return ret;
			}

			try
			{
				client_UserService.Open();
				// The user service's array replaces the address and may have any length.
				ret = client_UserService.ProcessData(login, passport, mode);
				if (client_UserService.State == CommunicationState.Opened)
				{
					client_UserService.Close();
				}
			}
			catch (Exception ex)
			{
				Errors.Add(ex.Message);

				ErrorCodes.Add(-4);
				return null;
			}
			return ret;
		}



		/// <summary>
		/// Stores the backslash-terminated install path in the shared static m_explorerDir.
		/// </summary>
		private static void CheckRegistry()
		{
			m_explorerDir = GetPathFromRegistry(@"Software\ZenbeRel, Inc\ZenbeRel Explorer"); // This registry key should exist. 
		}
		#region Account Information

		/// <summary>
		/// The path is relative to HKEY_CURRENT_USER, and its unnamed value holds the passport
		/// bytes.
		/// </summary>
		const string m_passportKey = @"Software\ZenbeRel, Inc\Passport\";

		#endregion
	}
}
