/*
 * Tests how CLangController loads a language XML file, passes its main_gui items to
 * NetworkConfigUI2 and writes them back out. WriteLanguage builds the input file, and each test
 * starts from a new controller. The saving test relies on the controller remembering the path it
 * last saved to.
 */
using System.IO;
using System.Windows.Forms;
using software_ippt;
using Xunit;

public class CLangControllerTests
{
    /// <summary>
    /// Each tag under main_gui becomes an item looked up by section and tag name. The path of the
    /// new temp file is returned.
    /// </summary>
    static string WriteLanguage()
    {
        string file = Path.GetTempFileName();
        File.WriteAllText(file,
            "<language><main_gui><G32>Netz</G32><K1>Gut</K1><K2>Nein</K2><G4>Anlage</G4>" +
            "<G5>Adresse der Anlage:</G5><P7>Falsches Format</P7><G34>Erste:</G34><G35>Zweite:</G35>" +
            "</main_gui></language>");
        return file;
    }

    /// <summary>
    /// Searches all nested controls. Indexing the result throws if no control has that name.
    /// </summary>
    static string TextOf(Control dialog, string name)
    {
        return dialog.Controls.Find(name, true)[0].Text;
    }

    [Fact]
    public void LoadedFileTranslatesTheDialog()
    {
        CLangController lang = new CLangController();
        Assert.True(lang.LoadData(WriteLanguage()));
        NetworkConfigUI2 dialog = new NetworkConfigUI2();
        dialog.InitializeLanguageSet(lang);
        // The title, the OK and Cancel buttons and the labels each take the item asserted beside
        // them, so G32 sets the dialog text and K1 and K2 set the two buttons.
        Assert.Equal("Netz", dialog.Text);
        Assert.Equal("Gut", ((Button)dialog.AcceptButton).Text);
        Assert.Equal("Nein", ((Button)dialog.CancelButton).Text);
        Assert.Equal("Anlage", TextOf(dialog, "grpPbx"));
        Assert.Equal("Adresse der Anlage:", TextOf(dialog, "label_PbxInfo"));
        Assert.Equal("Erste:", TextOf(dialog, "label_PbxIp"));
        Assert.Equal("Zweite:", TextOf(dialog, "label_PbxIp_2nd"));
    }

    [Fact]
    public void SavedDataLoadsBackUnderTheSameName()
    {
        CLangController lang = new CLangController();
        lang.LoadData(WriteLanguage());
        string saved = Path.GetTempFileName();
        Assert.True(lang.SaveData(saved));

        CLangController again = new CLangController();
        Assert.True(again.LoadData(saved));
        foreach (string item in new[] { "G32", "K1", "K2", "G4", "G5", "P7", "G34", "G35" })
        {
            Assert.Equal(lang.GetItem("main_gui", item), again.GetItem("main_gui", item));
        }

        File.Delete(saved);
        // With no argument, SaveData writes to the path of the last save, so the file deleted
        // above is created again.
        Assert.True(lang.SaveData());
        Assert.True(File.Exists(saved));
    }

    [Fact]
    public void NothingLoadedOrNoNameRefusesToSave()
    {
        CLangController lang = new CLangController();
        // A controller with nothing loaded has no items and no path, so saving fails and lookups
        // return null.
        Assert.False(lang.SaveData());
        Assert.Null(lang.GetItem("main_gui", "G32"));
        Assert.False(lang.LoadData(""));
        lang.LoadData(WriteLanguage());
        // Even with data loaded, an empty file name is refused.
        Assert.False(lang.SaveData(""));
    }
}
