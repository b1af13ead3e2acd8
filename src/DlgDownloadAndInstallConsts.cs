using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// The WM_COPYDATA message that carries download and install progress to the progress pages,
	/// and the products-info format that they and the product-selection pages read.
	/// </summary>
	public class DlgDownloadAndInstallConsts
	{
		public const string PRODUCT_INFO_ID = "ID";
		public const string PRODUCT_INFO_NAME = "Name";

		public const int WM_COPYDATA = 0x4A;

		[StructLayout(LayoutKind.Sequential)]
		public struct CopyDataStruct
		{
			public IntPtr dwData;
			public int cbData;
			public IntPtr lpData;
		}

		/// <summary>
		/// Products info holds one product a line, each line '|'-separated name=value fields as in
		/// an option string ("ID=p1|Name=Product One"); lines without an ID are skipped.
		/// </summary>
		public static List<Dictionary<string, string>> Helper_ParseProductsInfo(string strProductsInfo)
		{
			List<Dictionary<string, string>> listProducts = new List<Dictionary<string, string>>();
			if (String.IsNullOrEmpty(strProductsInfo))
				return listProducts;

			int iNumDuplicate = 0;
			foreach (string strLine in strProductsInfo.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
			{
				Dictionary<string, string> dictProduct = DlgFunctions.Helper_ProcessDlgInitData(strLine, ref iNumDuplicate);
				if (dictProduct.ContainsKey(PRODUCT_INFO_ID))
				{
					if (!dictProduct.ContainsKey(PRODUCT_INFO_NAME))
						dictProduct[PRODUCT_INFO_NAME] = dictProduct[PRODUCT_INFO_ID];
					listProducts.Add(dictProduct);
				}
			}
			return listProducts;
		}
	}
}
