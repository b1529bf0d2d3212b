using System;
using System.Linq;
using DeviceStandIn;
using MisaZa.Views.GameTables;
using Xamarin.Forms;
using Xunit;
using Xunit.Abstractions;

namespace MisaZa.Tests
{
    public class GameTableTests
    {
        readonly ITestOutputHelper output;
        public GameTableTests(ITestOutputHelper output) => this.output = output;

        [Fact]
        public void Scratch()
        {
            System.Diagnostics.Trace.Listeners.Add(new System.Diagnostics.TextWriterTraceListener("/tmp/scratch7/trace.log"));
            System.Diagnostics.Trace.AutoFlush = true;
            using (var phone = new Phone())
            {
                phone.SignIn();
                App.objMainUserViewModel.objAsyncSocketClient.SendCommand.Execute("JOINTABLE\t101\t\n");
                phone.Until(() => phone.Page is GameTable);
                Program.Settle(500);
                output.WriteLine(Screen.Render());
                phone.Run("tap btnRaise3X");
                output.WriteLine(Screen.Render());
            }
        }
    }
}
