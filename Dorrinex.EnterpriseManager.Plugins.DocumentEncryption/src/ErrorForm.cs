/*
 * Lists error messages in a grid bound to their Source, Message and ErrType.
 */
using System.Collections.Generic;
using DevExpress.XtraEditors;

namespace Dorrinex.EnterpriseManager.Plugins.DocumentEncryption
{
	public partial class ErrorForm : XtraForm
	{
		public ErrorForm(List<ErrorMessage> errors)
		{
			InitializeComponent();
			gridControlErrors.DataSource = errors;
		}
	}
}
