using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives ImageViewerForm as the program creates it: behind StartupCheck, shown, and through its
// own private handlers. Modal dialogs are answered from a WinForms timer that ticks inside their
// loops (Mono's MessageBox and file dialogs are managed forms).
internal static class FormDriver
{
    internal static ImageViewerForm Open()
    {
        Assert.True(StartupCheck.IsAllowed());
        var form = new ImageViewerForm();
        form.Show();
        return form;
    }

    internal static object Call(object target, string method, params object[] args)
    {
        return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static)
            .Invoke(target, args);
    }

    internal static T Get<T>(object target, string field)
    {
        return (T)target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
    }

    internal static string Label(ImageViewerForm form)
    {
        return Get<ToolStripLabel>(form, "label").Text;
    }

    internal static Image Picture(ImageViewerForm form)
    {
        return Get<PictureBox>(form, "pictureBox").Image;
    }

    // Runs action while answer handles each form that opens other than keep; returns the message
    // box texts seen.
    internal static string Answer(Action action, Action<Form> answer, Form keep = null)
    {
        string seen = null;
        using (var timer = new Timer { Interval = 200 })
        {
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (f == keep) continue;
                    FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (text != null) seen += (string)text.GetValue(f);
                    answer(f);
                    return;
                }
            };
            timer.Start();
            action();
        }
        return seen;
    }

    // Types a file name into Mono's open or save dialog and presses Open or Save.
    internal static Action<Form> Choose(string path)
    {
        return dialog =>
        {
            Button ok = null;
            foreach (Control c in dialog.Controls)
            {
                if (c.GetType() == typeof(ComboBox) && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown) c.Text = path;
                if (c is Button && (c.Text == "Save" || c.Text == "Open")) ok = (Button)c;
            }
            if (ok == null) dialog.Close(); else ok.PerformClick();
        };
    }

    internal static Bitmap Sample(int width, int height)
    {
        var bitmap = new Bitmap(width, height);
        for (int y = 0; y < height; y++)
            for (int x = 0; x < width; x++)
                bitmap.SetPixel(x, y, Color.FromArgb(x * 255 / width, y * 255 / height, 128));
        return bitmap;
    }
}
