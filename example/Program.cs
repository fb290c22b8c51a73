using System;
using System.IO;
using System.Windows.Forms;

using software_ippt;

/// <summary>
/// A host's part: opens the translated second-PBX dialog, then, given a PCM file, an output
/// file and a microphone level, runs the microphone gain over it.
/// </summary>
public static class Program
{
    [STAThread]
    public static unsafe void Main(string[] args)
    {
        CLangController lang = new CLangController();
        lang.LoadData(args[0]);

        NetworkConfigUI2 dialog = new NetworkConfigUI2();
        dialog.InitializeLanguageSet(lang);
        if (dialog.ShowDialog() == DialogResult.OK)
        {
            Console.WriteLine("First PBX: " + dialog.mIpAddress);
            Console.WriteLine("Second PBX: " + dialog.mIpAddress_2nd);
        }
        else
        {
            Console.WriteLine("The dialog was cancelled.");
        }

        if (args.Length >= 4)
        {
            TONE_TABLE table = new TONE_TABLE();
            table.ucMicLevel = int.Parse(args[3]);
            VolController vol = new VolController();
            vol.RegisterVolumeController(&table);
            vol.setMultiplier(0, 0);

            byte[] pcm = File.ReadAllBytes(args[1]);
            fixed (byte* buffer = pcm)
            {
                vol.MicVolumeAmplifier((sbyte*)buffer, pcm.Length);
            }
            File.WriteAllBytes(args[2], pcm);
        }
    }
}
