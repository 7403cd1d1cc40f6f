/*
 * Dialog that closes with a true result on OK and false on Cancel; the caller then reads the
 * entered note text.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace MVVM_S.Samples.HelpDesk.Windows
{
  public partial class NoteEditorWindow : ChildWindow
  {
    public NoteEditorWindow()
    {
      InitializeComponent();
    }

    private void OKButton_Click(object sender, RoutedEventArgs e)
    {
      this.DialogResult = true;
    }

    private void CancelButton_Click(object sender, RoutedEventArgs e)
    {
      this.DialogResult = false;
    }

    /// <summary>
    /// Read straight from the text box, so text is returned even after Cancel.
    /// </summary>
    public string NoteText
    {
      get { return this.textBox1.Text; }
    }
  }
}
