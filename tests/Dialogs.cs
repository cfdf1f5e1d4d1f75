using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

internal static class Dialogs
{
    // Runs action while a timer closes each modal form it opens on this thread; returns their texts
    // (for Mono's MessageBox form, the message), in order. Other forms go to answer instead, when given.
    public static List<string> Close(Action action, Action<Form> answer = null)
    {
        var texts = new List<string>();
        var seen = Application.OpenForms.Cast<Form>().ToList();
        using (var timer = new Timer { Interval = 100 })
        {
            timer.Tick += (s, e) =>
            {
                foreach (var f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !f.InvokeRequired && !seen.Contains(f)).ToList())
                {
                    seen.Add(f);
                    var text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f) as string;
                    texts.Add(text ?? f.Text);
                    if (text == null && answer != null) answer(f); else f.Close();
                }
            };
            timer.Start();
            action();
        }
        return texts;
    }
}
