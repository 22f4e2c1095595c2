using System;
using System.Threading;
using Dorrinex.EnterpriseManager.Foundation.UI;
using Xunit;

namespace Dorrinex.Tests.P008
{
    [Collection("Foundation")]
    public class ProgressDialogTests
    {
        [Fact]
        public void StopRightAfterStartClosesTheDialog()
        {
            // The worker starts the dialog thread as in the class's example and is done at once.
            var starter = new ProgressBarForm.ProgressDialogStarter("Export", "Bitte warten", 100);
            var thread = new Thread(starter.Start) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            starter.Stop();
            Assert.True(thread.Join(TimeSpan.FromSeconds(30)));
        }
    }
}
