/*
 * Calls FNCClientUtils with missing or malformed arguments and checks each return code and the
 * text written to err. Each call blanks one argument while the arguments before it are filled, so
 * each message matches a single check. The LogAndUpload helper writes a temporary XML transaction
 * file in a chosen encoding and passes it to the upload call with flag 1, so the file is read,
 * checked for UTF-8, parsed and queried by XPath before the call gives up.
 */
using System.IO;
using System.Text;
using Xunit;

namespace Priveren.InstallUtils.Tests
{
	/// <summary>
	/// Only what runs without the update agent: the argument checks, and the reading of the
	/// transaction file up to node selection. No case here gets as far as creating an agent object.
	/// </summary>
	public class FNCClientUtilsTests
	{
		/// <summary>
		/// A well-formed GUID that gets past the GUID checks, so the later arguments are the ones
		/// tested.
		/// </summary>
		private const string GUID = "1427BA23-628A-43FC-BA14-3EBF4A793049";
		/// <summary>
		/// xUnit creates a new class instance for each test, so each test gets its own
		/// FNCClientUtils.
		/// </summary>
		private readonly FNCClientUtils fnc = new FNCClientUtils();

		[Fact]
		public void IsServiceEnabledNeedsGuid()
		{
			string err = "";
			// The string is cut at its first NUL, which leaves it empty, so it is reported as not
			// specified.
			Assert.Equal(-1, fnc.FNCClient_IsServiceEnabled("\0junk", ref err));
			Assert.Equal("Product GUID is not specified.", err);
		}

		[Fact]
		public void EnableServiceChecksGuidAndFlag()
		{
			string err = "";
			// EnableService reports argument errors with 1; a flag of 0 is refused as unsupported.
			Assert.Equal(1, fnc.FNCClient_EnableService("", 1, ref err));
			Assert.Equal("Product GUID is not specified.", err);
			Assert.Equal(1, fnc.FNCClient_EnableService(GUID, 0, ref err));
			Assert.StartsWith("Unsupported value", err);
		}

		[Fact]
		public void RegisterProductNeedsAllThree()
		{
			string err = "";
			Assert.Equal(1, fnc.FNCClient_RegisterProduct(GUID, "", "http://fnc", ref err));
			Assert.Equal("Product version is not specified.", err);
			Assert.Equal(1, fnc.FNCClient_RegisterProduct(GUID, "1.0", "", ref err));
			Assert.Equal("FNC Server URL is not specified.", err);
		}

		[Fact]
		public void SetProductProfilePropertyNeedsAllFour()
		{
			string err = "";
			Assert.Equal(1, fnc.FNCClient_SetProductProfileProperty(GUID, "", "P", "V", ref err));
			Assert.Equal("Profile group name is not specified.", err);
			Assert.Equal(1, fnc.FNCClient_SetProductProfileProperty(GUID, "G", "P", "", ref err));
			Assert.Equal("Property value is not specified.", err);
		}

		[Fact]
		public void GetAllNotificationsReportsTheThreadsArgumentCodes()
		{
			string err = "";
			// The three missing arguments give their own codes, 7, 8 and 9, in argument order;
			// only the last message is checked.
			Assert.Equal(7, fnc.FNCClient_GetAllNotifications("", "1.0", "out.ini", 0, ref err));
			Assert.Equal(8, fnc.FNCClient_GetAllNotifications(GUID, "", "out.ini", 0, ref err));
			Assert.Equal(9, fnc.FNCClient_GetAllNotifications(GUID, "1.0", "", 0, ref err));
			Assert.Equal("Output file is not specified.", err);
		}

		[Fact]
		public void LogTransactionNeedsAction()
		{
			string err = "";
			Assert.Equal(1, fnc.FNCClient_LogTransaction(GUID, "G", "", "Start", "V", ref err));
			Assert.Equal("Action name is not specified.", err);
		}

		[Fact]
		public void UploadTransactionsNeedsGuid()
		{
			string err = "";
			// UploadTransactions reports a missing GUID with 2, where the other calls use 1.
			Assert.Equal(2, fnc.FNCClient_UploadTransactions("", ref err));
			Assert.Equal("Product GUID is not specified.", err);
		}

		[Fact]
		public void CreateUserProfileNeedsGuid()
		{
			string err = "";
			Assert.Equal(1, fnc.FNCClient_CreateUserProfile("", ref err));
			Assert.Equal("Product GUID is not specified.", err);
		}

		[Fact]
		public void LogAndUploadNeedsFileAndNodeNames()
		{
			long lDone = 5, lFailed = 5;
			string err = "";
			Assert.Equal(2, fnc.FNCClient_LogAndUploadTransactionsFromXmlFile(GUID, 0, "", "", "/Log/Item", "G", "A", "", "V", ref lDone, ref lFailed, ref err));
			Assert.Equal("Source XML file is not specified.", err);
			// With the file named, a blank node name after the group name gives the node-info
			// message.
			Assert.Equal(2, fnc.FNCClient_LogAndUploadTransactionsFromXmlFile(GUID, 0, "t.xml", "", "/Log/Item", "G", "", "", "V", ref lDone, ref lFailed, ref err));
			Assert.Equal("Source XML node info is not specified.", err);
			// The counts go in as 5 and 5 and come back summing to 0, so a failing call does not
			// leave them as given.
			Assert.Equal(0, lDone + lFailed);
		}

		private int LogAndUpload(string strXml, Encoding encoding, string strNamespace, string strXPath, ref string err)
		{
			string strFile = Path.GetTempFileName();
			// UTF8Encoding(false) writes no byte-order mark and Encoding.UTF8 writes one;
			// Encoding.Unicode writes UTF-16.
			File.WriteAllText(strFile, strXml, encoding);
			long lDone = 0, lFailed = 0;
			return fnc.FNCClient_LogAndUploadTransactionsFromXmlFile(GUID, 1, strFile, strNamespace, strXPath, "G", "A", "S", "V", ref lDone, ref lFailed, ref err);
		}

		[Fact]
		public void TransactionFileEmptyNotUtf8OrBroken()
		{
			string err = "";
			// A file holding only whitespace counts as empty and returns 0, not an error code.
			Assert.Equal(0, LogAndUpload(" \r\n", new UTF8Encoding(false), "", "/Log/Item", ref err));
			Assert.Equal("The file is empty. No transaction items to upload.", err);
			// UTF-16 is refused with 3, while UTF-8 with a byte-order mark gets through to
			// parsing, where the unclosed Item element gives 5.
			Assert.Equal(3, LogAndUpload("<Log><Item/></Log>", Encoding.Unicode, "", "/Log/Item", ref err));
			Assert.Equal("The specified XML file is not in UTF-8 format.", err);
			Assert.Equal(5, LogAndUpload("<Log><Item></Log>", Encoding.UTF8, "", "/Log/Item", ref err));
			Assert.StartsWith("Exception occurred while parsing XML data", err);
		}

		[Fact]
		public void TransactionPathSelectingNothingGives6()
		{
			const string NS_XML = "<Log xmlns=\"urn:t\"><Items><Item><G>g</G></Item></Items></Log>";
			string err = "";
			// Without a namespace the path is absolute.
			Assert.Equal(6, LogAndUpload("<Log><Item><G>g</G></Item></Log>", Encoding.UTF8, "", "Log/Entry", ref err));
			// The relative path is reported with a leading slash added.
			Assert.Equal("No nodes matching '/Log/Entry' were found.", err);
			// Elements in a namespace are not found by plain names.
			Assert.Equal(6, LogAndUpload(NS_XML, Encoding.UTF8, "", "/Log/Items/Item", ref err));
			// With a namespace every step gets its prefix, so a different namespace matches nothing.
			Assert.Equal(6, LogAndUpload(NS_XML, Encoding.UTF8, "urn:other", "Items/Item", ref err));
			Assert.Equal("No nodes matching '/Items/Item' were found.", err);
		}
	}
}
