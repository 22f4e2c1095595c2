/*
 * Defines the signature that handlers of progress events must match: a sender plus
 * ProgressEventArgs.
 */
namespace Dorrinex.EnterpriseManager.Plugins.Datenumzug {
	public delegate void ProgressEventHandler(object sender, ProgressEventArgs e);

}
