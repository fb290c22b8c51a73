/*
 * Drives NetworkConfigUI2 as a modal dialog through DialogHost, which shows it, runs the given
 * actions against it and returns its DialogResult. The tests show that OK copies the two address
 * boxes into mIpAddress and mIpAddress_2nd. A malformed address keeps the dialog open with an
 * error beside that box and leaves earlier values untouched. The OK button's state follows the
 * first box.
 */
using System;
using System.IO;
using System.Windows.Forms;
using software_ippt;
using Xunit;

public class NetworkConfigUI2Tests
{
    [Fact]
    public void OkStoresBothAddressesAndCloses()
    {
        NetworkConfigUI2 dialog = new NetworkConfigUI2();
        DialogResult result = DialogHost.Show(dialog, () =>
        {
            dialog.text_Pbx.Text = "192.168.1.10";
            dialog.text_Pbx_2nd.Text = "192.168.1.11";
            dialog.AcceptButton.PerformClick();
        });
        Assert.Equal(DialogResult.OK, result);
        Assert.Equal("192.168.1.10", dialog.mIpAddress);
        Assert.Equal("192.168.1.11", dialog.mIpAddress_2nd);

        // The second field starts as "old", which shows that OK with an empty second box
        // overwrites it with an empty string.
        NetworkConfigUI2 firstOnly = new NetworkConfigUI2();
        firstOnly.mIpAddress_2nd = "old";
        DialogHost.Show(firstOnly, () =>
        {
            firstOnly.text_Pbx.Text = "10.0.0.1";
            firstOnly.AcceptButton.PerformClick();
        });
        Assert.Equal("", firstOnly.mIpAddress_2nd);
    }

    [Fact]
    public void LettersKeepTheDialogOpenWithAnError()
    {
        CLangController english = new CLangController();
        // English.xml from the output folder supplies the error text asserted below.
        english.LoadData(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "lang", "English.xml"));
        NetworkConfigUI2 dialog = new NetworkConfigUI2();
        dialog.InitializeLanguageSet(english);
        dialog.mIpAddress = "10.0.0.1";
        bool openAfterOk = false;
        string firstError = null, secondError = null;
        DialogResult result = DialogHost.Show(dialog, () =>
        {
            dialog.text_Pbx.Text = "10.0.0.2";
            dialog.text_Pbx_2nd.Text = "10.0.abc";
            dialog.AcceptButton.PerformClick();
        }, () =>
        {
            openAfterOk = dialog.Visible;
            firstError = DialogHost.ErrorOf(dialog, dialog.text_Pbx);
            secondError = DialogHost.ErrorOf(dialog, dialog.text_Pbx_2nd);
            dialog.CancelButton.PerformClick();
        });
        Assert.True(openAfterOk);
        Assert.Equal("", firstError);
        Assert.Equal("The IP address format is wrong.", secondError);
        Assert.Equal(DialogResult.Cancel, result);
        Assert.Equal("10.0.0.1", dialog.mIpAddress);
    }

    [Fact]
    public void OkIsEnabledOnlyWhileTheFirstAddressHasText()
    {
        NetworkConfigUI2 dialog = new NetworkConfigUI2();
        Button ok = (Button)dialog.AcceptButton;
        // The enabled state changes as soon as Text is set, without the dialog being shown.
        dialog.text_Pbx.Text = "1";
        Assert.True(ok.Enabled);
        dialog.text_Pbx.Text = "";
        Assert.False(ok.Enabled);
    }
}
