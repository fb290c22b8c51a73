using System;
using System.Reflection;
using System.Windows.Forms;
using software_ippt;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Opens the dialog modally, as the host does, and acts as its user once it is shown: one step a
/// timer tick, so the dialog's message loop runs between steps. A dialog still open after the
/// last step is closed.
/// </summary>
static class DialogHost
{
    public static DialogResult Show(NetworkConfigUI2 dialog, params Action[] steps)
    {
        int next = 0;
        using (Timer timer = new Timer())
        {
            timer.Interval = 50;
            timer.Tick += (s, e) =>
            {
                if (next < steps.Length)
                    steps[next++]();
                else
                    dialog.Close();
            };
            dialog.Shown += (s, e) => timer.Start();
            return dialog.ShowDialog();
        }
    }

    public static string ErrorOf(NetworkConfigUI2 dialog, Control box)
    {
        ErrorProvider errors = (ErrorProvider)typeof(NetworkConfigUI2)
            .GetField("mErrorProvider", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
        return errors.GetError(box);
    }
}
