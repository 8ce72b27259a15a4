using System.Reflection;
using System.Windows;

namespace GatewaySvc
{
    /// <summary>
    /// Окно 'Об авторе...': название и версия программы. Кнопка с IsCancel закрывает диалог.
    /// </summary>
    public partial class AboutView : Window
    {
        public AboutView()
        {
            InitializeComponent();
            versionTB.Text = "Версия " + Assembly.GetExecutingAssembly().GetName().Version;
        }
    }
}
