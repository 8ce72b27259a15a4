using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GatewaySvc
{
    public partial class MainView : Window
    {
        /// <summary>
        /// BackgroundWorker выполняет чтение лога, чтобы не блокировать интерфейс
        /// </summary>
        BackgroundWorker backgroundWorker;

        /// <summary>
        /// Менеджер главного окна программы
        /// </summary>
        public Main MainM { get; private set; }

        /// <summary>
        /// Конструктор класса
        /// </summary>
        /// <param name="main">Менеджер главного окна программы</param>
        public MainView(Main main)
        {
            // The order matters: DataContext is set before InitializeComponent so bindings find
            // the manager on first load, and FindResource runs last because the BackgroundWorker
            // resource exists only after the XAML is loaded.
            MainM = main;

            // Привязываем менеджер главного окна к главному окну
            DataContext = MainM;

            // Инициализируем компоненты
            InitializeComponent();

            // Получаем ссылку на BackgroundWorker
            backgroundWorker = (BackgroundWorker)FindResource("backgroundWorker");
        }

        /// <summary>
        /// Закрытие главного окна программы
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Closed(object sender, EventArgs e)
        {
            // User settings are written to disk only when the window closes.
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Обновление списка доступных COM-портов по нажатию кнопки мыши
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ComboBox_DropDownOpened(object sender, EventArgs e)
        {
            // The port list is rebuilt each time a list opens, so ports added after startup
            // appear.
            MainM.UpdateAvailableSerialPortNames();
        }

        /// <summary>
        /// Начать поиск устройства Gateway Protocol по нажатию кнопки
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            MainM.FindDevice();
        }

        /// <summary>
        /// (Открытие/Закрытие) порта по нажатию кнопки
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            // The same button toggles the port, based on its current state.
            if (MainM.IsPortOpened)
                MainM.PortOpen(false);
            else
                MainM.PortOpen(true);
        }

        /// <summary>
        /// Подключиться к устройству Gateway Protocol по нажатию кнопки
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
            // IsConnected decides whether the same button connects or disconnects.
            if (MainM.IsConnected)
                MainM.DisconnectFromDevice();
            else
            {
                MainM.ConnectToDevice();
                // The tab switches only on connect; disconnecting leaves the current tab selected.
                mainTC.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Изменение выбранного элемента в списке найденных устройств Gateway Protocol
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void foundDevicesLB_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Если выбранный элемент потерялся, отключаемся
            if (foundDevicesLB.SelectedIndex == -1)
                MainM.DisconnectFromDevice();
        }

        /// <summary>
        /// Обновление информации об устройстве по нажатию кнопки
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click_3(object sender, RoutedEventArgs e)
        {
            MainM.Gw.LoadInfo();
        }

        /// <summary>
        /// Чтение конфигурации устройства по нажатию кнопки
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click_4(object sender, RoutedEventArgs e)
        {
            MainM.Gw.LoadConfig();
        }

        /// <summary>
        /// Запись конфигурации устройства по нажатию кнопки
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click_5(object sender, RoutedEventArgs e)
        {
            // SaveConfig stops at the first failed write and returns false.
            if (!MainM.Gw.SaveConfig())
                MessageBox.Show("Не удалось записать конфигурацию.", "Ошибка", MessageBoxButton.OK, MessageBoxImage.Hand);
        }

        /// <summary>
        /// Добавляет новый PBR или регистр на уровне выше к выбранному элементу
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void AddCmdExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The notice appears only on the add that brings the count to exactly 43.
            if (e.Parameter is Gateway)
            {
                (e.Parameter as Gateway).AddPbr();

                // Если количество PBR-элементов равно 43, показываем сообщение
                if ((e.Parameter as Gateway).Modules.Count == 43)
                    MessageBox.Show("Добавлено максимальное количество поддерживаемых устройств", "Информация", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            else if (e.Parameter is Pbr)
                (e.Parameter as Pbr).AddRegister();
        }

        /// <summary>
        /// Проверяет нужные условия для добавления PBR или регистра на уровне выше к выбранному элементу
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void CanAddCmdExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (e.Parameter is Gateway)
            {
                // A new PBR is allowed only if 3 more bytes fit. With the maximum of 128 and 126
                // bytes used, a PBR (129) is refused while a register (128) still fits.
                if (MainM.Gw.NumberOfBytes + 3 <= MainM.Gw.MaxNumberOfBytes)
                {
                    // Handled is set only when the limit holds. Otherwise CanExecute keeps its
                    // default false and the command stays disabled.
                    e.CanExecute = true;
                    e.Handled = true;
                }
            }
            else if (e.Parameter is Pbr)
            {
                // A new register is allowed only if 2 more bytes fit within MaxNumberOfBytes.
                if (MainM.Gw.NumberOfBytes + 2 <= MainM.Gw.MaxNumberOfBytes)
                {
                    e.CanExecute = true;
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Удаляет PBR или регистр на указанном уровне у выбранного элемента
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void RemoveCmdExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // A Gateway parameter removes all PBRs at once, not just the selected one.
            if (e.Parameter is Gateway)
                (e.Parameter as Gateway).RemoveAllPbrs();
            else if (e.Parameter is Pbr)
                (e.Parameter as Pbr).Remove();
            else if (e.Parameter is Register)
                (e.Parameter as Register).Remove();
        }

        /// <summary>
        /// Проверяет нужные условия для удаления PBR или регистра на указанном уровне у выбранного элемента
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void CanRemoveCmdExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Если выбранный элемент является регистром и его Parent имеет меньше двух регистров,
            // не разрешается удалить регистр, так как должен быть хотя бы один регистр
            if (e.Parameter is Register && (e.Parameter as Register).Parent.Registers.Count <= 1)
            { }
            else
            {
                // Every parameter except a PBR's last register may be removed, including a
                // Gateway, which clears all its PBRs.
                e.CanExecute = true;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Записать карту устройств по нажатию кнопки
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click_7(object sender, RoutedEventArgs e)
        {
            MainM.Gw.WriteDevMap();
        }

        /// <summary>
        /// Прочитать карту устройств по нажатию кнопки
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click_8(object sender, RoutedEventArgs e)
        {
            MainM.Gw.ReadDevMap();
        }

        /// <summary>
        /// Запустить тест по нажатию кнопки
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click_9(object sender, RoutedEventArgs e)
        {
            MainM.StartTest();
        }

        /// <summary>
        /// Обработчик нажатия кнопки, не выполняющий действий
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click_10(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Отправить команду на устройство по нажатию кнопки
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click_11(object sender, RoutedEventArgs e)
        {
            MainM.Gw.SendCmdToModule();
        }

        /// <summary>
        /// Синхронизировать дату и время на устройстве по нажатию кнопки
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click_12(object sender, RoutedEventArgs e)
        {
            MainM.Gw.SyncDateTime();
        }

        /// <summary>
        /// Читать лог устройства по нажатию кнопки
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click_6(object sender, RoutedEventArgs e)
        {
            // Показываем WaitPanel
            waitPanel.Visibility = Visibility.Visible;

            // Запускаем BackgroundWorker
            backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Используя BackgroundWorker разбираем лог
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // DoWork runs on a pool thread, so the log is only read here. Anything that touches
            // bound or UI state is left to PrepareLog.
            MainM.Gw.ReadLog();
        }

        /// <summary>
        /// BackgroundWorker выполнил работу. Прячем WaitPanel.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // RunWorkerCompleted runs on the UI thread that started the worker, so PrepareLog runs
            // only after ReadLog has returned; a read that threw shows its error instead.
            if (e.Error != null)
                MessageBox.Show("Не удалось прочитать лог.\n" + e.Error.Message, "Ошибка", MessageBoxButton.OK, MessageBoxImage.Hand);
            else
                MainM.Gw.PrepareLog();

            // Прячем WaitPanel
            waitPanel.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Показать окно 'Об авторе...'
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            // The Owner keeps the dialog above this window. ShowDialog blocks input to it until
            // the dialog closes.
            AboutView view = new AboutView { Owner = this };
            view.ShowDialog();
        }
    }
}
