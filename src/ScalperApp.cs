/*
 * Runs a single-instance WPF installer window that finds MetaTrader 5 terminal data folders under
 * the user's roaming AppData, registers a license key with a remote service, writes a generated
 * MQL5 source file into the chosen terminal's Experts folder, and then tries to compile it with
 * MetaEditor. The constructor builds the whole UI in code. When the window loads, a background
 * thread scans the terminal folders and fills the broker combo box through the dispatcher. The
 * install button starts a second background thread that runs registration, file write and optional
 * compilation in that order. That thread hands its outcome back to the UI thread either as an
 * error box that re-enables the button or as a success dialog whose closing ends the process. The
 * source text comes from GetMq5, the key and client name pass through EscapeMqlString before being
 * substituted in, and the _compiled field carries the compile result from the worker to
 * ShowSuccessDialog.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Diagnostics;

namespace ScalperInstaller
{
    /// <summary>
    /// Main and only long-lived window, and owner of all installer state. Both worker threads
    /// change its fields and controls only inside Dispatcher.Invoke callbacks, so every UI mutation
    /// happens on the thread that created the controls.
    /// </summary>
    public class ScalperApp : Window
    {
        /// <summary>
        /// Used in three places: as the base of the registration endpoint, as the replacement value
        /// for the service URLs inside the generated MQL5 text, and as the URL shown and copied in
        /// the success dialog. Changing it changes all three together.
        /// </summary>
        private const string API_BASE = "https://api.license-service.example"; 
        /// <summary>
        /// Keep the .mq5 extension. The compiled-output path is derived by swapping ".mq5" for
        /// ".ex5", and without that extension both paths would name the same file, so the
        /// pre-compile delete would remove the source that was just written.
        /// </summary>
        private const string EA_NAME = "ScalperControl.mq5";
        /// <summary>
        /// Shown in both the window title and the subtitle, so one edit updates both.
        /// </summary>
        private const string APP_VERSION = "v1.2.8";

        /// <summary>
        /// Shared palette brushes reused by the main window, the combo box styling, the tree walk
        /// in DarkenElement and the success dialog. The loading overlay repeats the _bg RGB values
        /// with alpha 200 out of 255, so the form stays faintly visible behind it.
        /// </summary>
        private readonly SolidColorBrush _bg = new SolidColorBrush(Color.FromRgb(15, 23, 42));
        private readonly SolidColorBrush _accent = new SolidColorBrush(Color.FromRgb(34, 197, 94));
        private readonly SolidColorBrush _slate400 = new SolidColorBrush(Color.FromRgb(148, 163, 184));
        private readonly SolidColorBrush _slate800 = new SolidColorBrush(Color.FromRgb(30, 41, 59));

        /// <summary>
        /// Replaced wholesale with the scan result inside the dispatcher callback of StartScan,
        /// never appended to, so it always mirrors the last completed scan.
        /// </summary>
        private List<MT5Instance> _instances = new List<MT5Instance>();
        /// <summary>
        /// Items are MT5Instance objects added by StartScan; OnInstallClick reads SelectedItem back
        /// with an "as" cast, so a null selection or an item of another type both count as "nothing
        /// selected".
        /// </summary>
        private ComboBox _brokerCombo;
        private TextBox _keyBox;
        private TextBlock _statusText;
        private Button _installBtn;
        /// <summary>
        /// Collapsed at rest; made Visible at the start of an install and collapsed again on both
        /// the success and the failure path.
        /// </summary>
        private Border _loadingOverlay;
        /// <summary>
        /// Written on the UI thread immediately before ShowSuccessDialog runs, which reads it for
        /// the dialog height and for which set of instructions to show; stays false unless a fresh
        /// .ex5 file was observed.
        /// </summary>
        private bool _compiled = false;

        /// <summary>
        /// WPF requires the UI thread to be single-threaded apartment, so this attribute must stay
        /// on the entry point.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            // Evita o erro "A connection with the server was terminated" habilitando TLS 1.2 em Windows antigos
            try
            {
                // These process-wide settings affect every later WebClient request, so they must
                // run before the registration call; they are placed first in Main for that reason.
                ServicePointManager.Expect100Continue = true;
                // The OR enables TLS 1.0, 1.1 and 1.2 together. If the runtime rejects a value,
                // the empty catch lets the installer start anyway with the default protocol set.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            }
            catch { }

            // Set by the Mutex constructor: true only when this process created the named mutex,
            // false when another running instance already holds that name.
            bool createdNew;
            // The using block keeps the mutex handle alive for the whole lifetime of Run, so the
            // name stays claimed while the window is open. Because the success path ends with
            // Environment.Exit, the handle is often released by process exit rather than by
            // Dispose.
            using (new System.Threading.Mutex(true, "ScalperControlInstaller_Unique", out createdNew))
            {
                // A second launch only shows this notice and returns before any Application or
                // window is created, so two installers never race on the same files.
                if (!createdNew) { MessageBox.Show("O instalador já está aberto. Verifique sua barra de tarefas.", "Aviso", MessageBoxButton.OK, MessageBoxImage.Information); return; }
                // Run blocks the main thread inside the dispatcher loop until the window closes or
                // Environment.Exit is called from the success dialog.
                new System.Windows.Application().Run(new ScalperApp());
            }
        }

        /// <summary>
        /// Builds the UI as one vertical StackPanel inside a Grid, with the loading overlay added
        /// as a second Grid child so it draws on top of the form. The order of Children.Add calls
        /// is the on-screen order, top to bottom.
        /// </summary>
        public ScalperApp()
        {
            // Fixed size and no resize: the margins, spacers and font sizes below are tuned to
            // this 520 by 760 layout.
            Title = "ScalperControl " + APP_VERSION; Width = 520; Height = 760; WindowStartupLocation = WindowStartupLocation.CenterScreen;
            Background = _bg; Foreground = Brushes.White; ResizeMode = ResizeMode.NoResize; WindowStyle = WindowStyle.SingleBorderWindow;

            var mainGrid = new Grid();
            // Outer padding for the whole form; every control below inherits this inset from the
            // panel.
            var panel = new StackPanel { Margin = new Thickness(45, 50, 45, 40) };
            var title = new TextBlock { Text = "ScalperControl", FontSize = 42, FontWeight = FontWeights.Bold, Foreground = _accent, HorizontalAlignment = HorizontalAlignment.Center };
            panel.Children.Add(title);
            var subtitle = new TextBlock { Text = "Instalação Profissional " + APP_VERSION, FontSize = 16, Foreground = _slate400, HorizontalAlignment = HorizontalAlignment.Center, Margin = new Thickness(0, 5, 0, 45) };
            panel.Children.Add(subtitle);
            
            // Labels come from CreateLabel so they all share one style; each call returns a new
            // TextBlock.
            panel.Children.Add(CreateLabel("CHAVE DE LICENÇA:"));
            // Kept in a field because OnInstallClick reads and trims its text when the button is
            // pressed.
            _keyBox = CreateInput();
            panel.Children.Add(_keyBox);
            
            // A Border with only a Height set acts as an invisible vertical spacer; the same trick
            // is used at other gaps in this window and in the dialog.
            panel.Children.Add(new Border { Height = 25 });
            
            panel.Children.Add(CreateLabel("SELECIONE A CORRETORA:"));
            // The combo is given explicit dark colours here, and DarkenComboBox later forces them
            // onto the template parts that these properties do not reach.
            _brokerCombo = new ComboBox { 
                Height = 55, 
                FontSize = 16, 
                FontWeight = FontWeights.SemiBold,
                Background = _slate800, 
                Foreground = Brushes.White, 
                BorderBrush = _accent, 
                BorderThickness = new Thickness(2),
                VerticalContentAlignment = VerticalAlignment.Center,
                Padding = new Thickness(12, 0, 12, 0)
            };
            
            // Forçar cores de seleção via Resources (melhora rendering do WPF em alguns casos)
            _brokerCombo.Resources.Add(SystemColors.WindowBrushKey, _slate800);
            // These resource overrides redefine the system brush keys only inside the combo's own
            // resource scope, so the rest of the window keeps the normal system colours.
            _brokerCombo.Resources.Add(SystemColors.WindowTextBrushKey, Brushes.White);
            _brokerCombo.Resources.Add(SystemColors.HighlightBrushKey, _accent);
            _brokerCombo.Resources.Add(SystemColors.HighlightTextBrushKey, Brushes.White);
            // ControlBrushKey is overridden as well, so template parts that draw with the control
            // face colour get the dark fill too.
            _brokerCombo.Resources.Add(SystemColors.ControlBrushKey, _slate800);

            // Applied through ItemContainerStyle, so every ComboBoxItem container created for an
            // MT5Instance gets these setters and triggers.
            var itemStyle = new System.Windows.Style(typeof(ComboBoxItem));
            itemStyle.Setters.Add(new System.Windows.Setter(Control.BackgroundProperty, _slate800));
            itemStyle.Setters.Add(new System.Windows.Setter(Control.ForegroundProperty, Brushes.White));
            itemStyle.Setters.Add(new System.Windows.Setter(Control.PaddingProperty, new Thickness(14, 10, 14, 10)));
            // The value must be a double (15.0), not an int, because FontSize is a double property
            // and a Setter value of the wrong type fails when the style is applied.
            itemStyle.Setters.Add(new System.Windows.Setter(Control.FontSizeProperty, 15.0));
            itemStyle.Setters.Add(new System.Windows.Setter(Control.FontWeightProperty, System.Windows.FontWeights.SemiBold));
            
            // Hover trigger: while the pointer is over an item, its background switches to the
            // accent green.
            var hoverTrigger = new System.Windows.Trigger { Property = System.Windows.UIElement.IsMouseOverProperty, Value = true };
            hoverTrigger.Setters.Add(new System.Windows.Setter(Control.BackgroundProperty, _accent));
            hoverTrigger.Setters.Add(new System.Windows.Setter(Control.ForegroundProperty, Brushes.White));
            itemStyle.Triggers.Add(hoverTrigger);

            // ComboBoxItem derives from ListBoxItem, so the IsSelected property of ListBoxItem
            // applies here. WPF gives precedence to triggers later in the collection, so a
            // selected item that is also hovered shows this darker green rather than the hover
            // colour.
            var selTrigger = new System.Windows.Trigger { Property = System.Windows.Controls.ListBoxItem.IsSelectedProperty, Value = true };
            selTrigger.Setters.Add(new System.Windows.Setter(Control.BackgroundProperty, new SolidColorBrush(Color.FromRgb(22, 163, 74))));
            selTrigger.Setters.Add(new System.Windows.Setter(Control.ForegroundProperty, Brushes.White));
            itemStyle.Triggers.Add(selTrigger);
            
            // Without this assignment the style above would be built but never used, and the items
            // would fall back to the theme's default colours.
            _brokerCombo.ItemContainerStyle = itemStyle;

            // Loaded runs once the combo is in the visual tree, the first point at which its
            // template children can be walked.
            _brokerCombo.Loaded += (s, ev) => 
            {
                // ApplyTemplate makes sure the template's parts exist before DarkenComboBox walks
                // them; if the template were not yet applied, the walk would find no children and
                // recolour nothing.
                _brokerCombo.ApplyTemplate();
                DarkenComboBox();
            };
            // The walk is repeated on every drop-down open, so template parts that are created or
            // re-themed only when the list opens also get the dark colours.
            _brokerCombo.DropDownOpened += (s, ev) => DarkenComboBox();

            panel.Children.Add(_brokerCombo);
            
            panel.Children.Add(new Border { Height = 45 });
            // The install button; it is disabled while an install is running and re-enabled only
            // on the failure path.
            _installBtn = new Button { Content = "VINCULAR AGORA", Height = 75, Background = _accent, Foreground = Brushes.White, FontSize = 22, FontWeight = FontWeights.ExtraBold, BorderThickness = new Thickness(0), Cursor = System.Windows.Input.Cursors.Hand };
            _installBtn.Click += OnInstallClick;
            panel.Children.Add(_installBtn);
            // Placeholder status text. It is replaced by the count message when the scan finishes,
            // and stays as it is if the scan throws, because the scan's catch is empty.
            _statusText = new TextBlock { Text = "Buscando MetaTraders...", Foreground = _slate400, HorizontalAlignment = HorizontalAlignment.Center, Margin = new Thickness(0, 30, 0, 0), FontSize = 14 };
            panel.Children.Add(_statusText);

            mainGrid.Children.Add(panel);

            // Loading Overlay
            _loadingOverlay = new Border { Background = new SolidColorBrush(Color.FromArgb(200, 15, 23, 42)), Visibility = Visibility.Collapsed, HorizontalAlignment = HorizontalAlignment.Stretch, VerticalAlignment = VerticalAlignment.Stretch };
            // The overlay text is centred inside a Border that stretches over the whole Grid.
            _loadingOverlay.Child = new TextBlock { Text = "PROCESSANDO...", Foreground = Brushes.White, FontSize = 20, FontWeight = FontWeights.Bold, HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center };
            // Added after the panel so it renders above it. A Border with a non-null Background
            // takes hit tests, so while visible it also blocks clicks on the form beneath.
            mainGrid.Children.Add(_loadingOverlay);

            // The scan starts on Loaded rather than in the constructor, so the window appears
            // first and the scan's dispatcher callback finds the controls already built.
            Content = mainGrid; Loaded += (s, e) => StartScan();
        }

        /// <summary>
        /// Shared label factory; all field labels get the same grey, small bold font and bottom
        /// gap.
        /// </summary>
        private TextBlock CreateLabel(string text) => new TextBlock { Text = text, Foreground = _slate400, FontSize = 11, FontWeight = FontWeights.Bold, Margin = new Thickness(0, 0, 0, 6) };
        /// <summary>
        /// Shared input factory; CaretBrush is set to white so the caret stays visible on the dark
        /// fill.
        /// </summary>
        private TextBox CreateInput() => new TextBox { Height = 55, Background = _slate800, Foreground = Brushes.White, BorderBrush = new SolidColorBrush(Color.FromRgb(71, 85, 105)), BorderThickness = new Thickness(1), Padding = new Thickness(12), FontSize = 16, VerticalContentAlignment = VerticalAlignment.Center, CaretBrush = Brushes.White };

        /// <summary>
        /// Scans the local terminal data folders off the UI thread and publishes the result to the
        /// combo box in a single dispatcher call.
        /// </summary>
        private void StartScan()
        {
            // A background thread does not keep the process alive, so closing the window never
            // waits on a slow disk scan.
            new Thread(() =>
            {
                try
                {
                    string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                    // Each terminal gets its own subfolder of AppData\Roaming\MetaQuotes\Terminal;
                    // if that folder is missing, the list stays empty and "0" is reported.
                    string path = Path.Combine(appData, "MetaQuotes", "Terminal");
                    // A local list is filled first and handed to the UI only when complete, so the
                    // combo never shows a half-finished scan.
                    List<MT5Instance> found = new List<MT5Instance>();

                    if (Directory.Exists(path))
                    {
                        // Each subfolder is one candidate; the folder's full path later becomes
                        // DataPath, where the Experts folder is created.
                        foreach (string dir in Directory.GetDirectories(path))
                        {
                            // The folder's own name, used both as the filter key and as the
                            // instance Id.
                            string id = Path.GetFileName(dir);
                            // Short names are skipped. For example, the "Common" folder (6
                            // characters), which OnInstallClick uses for the machine id, is not
                            // listed, while a 32-character hexadecimal-looking folder name passes.
                            if (id.Length >= 20)
                            {
                                // Fallback display name built from the first 8 characters of the
                                // folder name; it is used when origin.txt is missing, unreadable
                                // or yields an empty name.
                                string name = "MetaTrader 5 (" + id.Substring(0, 8) + ")";
                                // An empty ExePath later makes OnInstallClick skip the compile
                                // step for this instance.
                                string exePath = ""; 
                                try 
                                {
                                    // O MT5 guarda o caminho do executável em origin.txt na pasta do terminal
                                    string originFile = Path.Combine(dir, "origin.txt");
                                    if (File.Exists(originFile))
                                    {
                                        // Read as UTF-16 (Encoding.Unicode) and trimmed, so
                                        // trailing newlines or spaces do not become part of the
                                        // path.
                                        exePath = File.ReadAllText(originFile, System.Text.Encoding.Unicode).Trim();
                                        // Only the text after the last backslash is used for the
                                        // name; with no backslash at all, the fallback name stays.
                                        int lastSlash = exePath.LastIndexOf('\\');
                                        if (lastSlash != -1)
                                        {
                                            // Worked example: "C:\Terminals\Broker
                                            // MT5\terminal64.exe" gives "terminal64", and
                                            // "C:\Terminals\Broker MT5" gives "Broker MT5". The
                                            // Replace strips ".exe" wherever it appears in that
                                            // last segment.
                                            string exeName = exePath.Substring(lastSlash + 1).Replace(".exe", "");
                                            // An empty last segment, as with a path that ends in a
                                            // backslash, keeps the fallback name instead of
                                            // showing a blank entry.
                                            if (!string.IsNullOrEmpty(exeName)) name = exeName;
                                        }
                                    }
                                } catch { }
                                // Each qualifying folder is added even if reading origin.txt
                                // failed, because the per-folder catch only abandons the name
                                // lookup, not the entry.
                                found.Add(new MT5Instance { Id = id, DataPath = dir, BrokerName = name, ExePath = exePath });
                            }
                        }
                    }
                    // Invoke runs the block synchronously on the UI thread, the only thread
                    // allowed to touch the combo and status controls.
                    Dispatcher.Invoke(() => {
                        _instances = found;
                        // Clearing first leaves the combo with exactly this scan's results.
                        _brokerCombo.Items.Clear();
                        foreach (var inst in found) _brokerCombo.Items.Add(inst);
                        // Preselects the first terminal. With zero found nothing is selected, so
                        // OnInstallClick refuses to start until a terminal exists.
                        if (_brokerCombo.Items.Count > 0) _brokerCombo.SelectedIndex = 0;
                        // Example: three qualifying folders show "3 Corretoras encontradas."; an
                        // empty or missing Terminal folder shows "0 Corretoras encontradas."
                        _statusText.Text = found.Count + " Corretoras encontradas.";
                    });
                }
                catch { }
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Validates the inputs on the UI thread, then runs registration, file write and optional
        /// compilation on a background thread. That thread reports back through Dispatcher.Invoke
        /// with either the success dialog or an error box.
        /// </summary>
        private void OnInstallClick(object sender, RoutedEventArgs e)
        {
            // Both values are captured here on the UI thread; the worker uses only these locals,
            // never the controls themselves.
            string key = _keyBox.Text.Trim(); MT5Instance target = _brokerCombo.SelectedItem as MT5Instance;
            // An empty or whitespace-only key, or no selected terminal, stops here before any
            // network or disk work starts.
            if (string.IsNullOrEmpty(key) || target == null) { MessageBox.Show("Insira sua chave de licença e selecione a corretora.", "Atenção", MessageBoxButton.OK, MessageBoxImage.Exclamation); return; }

            // The overlay is shown and the button disabled before the worker starts, so a second
            // click cannot launch a parallel install.
            _loadingOverlay.Visibility = Visibility.Visible; _installBtn.IsEnabled = false;
            // Background thread, so an in-flight request or compile wait never blocks the UI or
            // keeps the process alive after exit.
            new Thread(() =>
            {
                try
                {
                    string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                    string machineID = Path.Combine(appData, "MetaQuotes", "Terminal", "Common").Replace("\\", "/");
                    
                    // ETAPA 1: REGISTRO NO SERVIDOR
                    // Isso garante que a máquina seja cadastrada mesmo se a compilação local falhar
                    string clientName = "Usuário Scalper";
                    // The WebClient is disposed when the block ends, after both the request and
                    // the name parsing.
                    using (var web = new WebClient()) {
                        // Declares the body as JSON; the endpoint receives the hand-built string
                        // below as is.
                        web.Headers[HttpRequestHeader.ContentType] = "application/json";
                        // Built by concatenation, giving {"key":"<key>", "machine_id":"<path>"}
                        // with both values inserted exactly as captured.
                        string regData = "{\"key\":\"" + key + "\", \"machine_id\":\"" + machineID + "\"}";
                        // UploadString performs a synchronous POST and returns the response body.
                        // A network failure or an error status code throws a WebException, which
                        // skips every later step and reaches the outer catch, where its message is
                        // shown.
                        string response = web.UploadString(API_BASE + "/api/installer/register", "POST", regData);
                        
                        // Success is a plain substring test, so the server must write
                        // "success":true with no space after the colon; any other response, even
                        // with status 200, counts as a failure.
                        if (!response.Contains("\"success\":true")) {
                            // This text reaches the user as "Falha: " followed by the message,
                            // through the outer catch.
                            throw new Exception("Chave de licença inválida ou já utilizada.");
                        }
                        
                        // Tenta extrair o nome do cliente da resposta (opcional)
                        try {
                            // Optional name extraction. Any failure here is swallowed and the
                            // default client name is kept.
                            if (response.Contains("\"name\":\"")) {
                                // The offset 8 is the length of the marker "name":" (quote, four
                                // letters, quote, colon, quote), so q1 points at the first
                                // character of the value.
                                int q1 = response.IndexOf("\"name\":\"") + 8;
                                // q2 is the next double quote after q1, taken as the end of the
                                // value.
                                int q2 = response.IndexOf("\"", q1);
                                // Worked example: for {"success":true,"name":"Client"}, q1 lands
                                // on 'C' and q2 on the closing quote, so clientName becomes
                                // "Client". An empty value gives q2 == q1 and keeps the default.
                                if (q2 > q1) clientName = response.Substring(q1, q2 - q1);
                            }
                        } catch {}
                    }

                    // ETAPA 2: COPIAR O EA (COM RETRY POR ARQUIVO EM USO)
                    string dest = Path.Combine(target.DataPath, "MQL5", "Experts"); if (!Directory.Exists(dest)) Directory.CreateDirectory(dest);
                    // Any {KEY_TAG} and {NAME_TAG} placeholders in the generated text are replaced
                    // with the key and client name after EscapeMqlString. For example, a name
                    // containing a double quote is inserted with that quote escaped.
                    string content = GetMq5().Replace("{KEY_TAG}", EscapeMqlString(key)).Replace("{NAME_TAG}", EscapeMqlString(clientName));
                    // Full path of the source file inside the terminal's MQL5\Experts folder; the
                    // folder is created just above if it does not exist.
                    string eaPath = Path.Combine(dest, EA_NAME);
                    // Path of the compiled file next to the source. Its absence before the compile
                    // and its presence afterwards is how success is detected.
                    string ex5Path = Path.Combine(dest, EA_NAME.Replace(".mq5", ".ex5"));

                    // Retry até 5 vezes com 800ms de intervalo (o MT5 pode estar segurando o arquivo temporariamente)
                    int retries = 5;
                    // Loop flag: true after the first write that does not throw.
                    bool written = false;
                    // At most five write attempts, with four 800 ms pauses between them, so a
                    // persistent IO failure gives up after about 3.2 seconds plus the time spent
                    // in the writes.
                    while (retries > 0 && !written)
                    {
                        try
                        {
                            // Encoding.Unicode writes UTF-16 with a byte-order mark. The file is
                            // overwritten on each attempt, so a partial earlier attempt never
                            // leaves mixed content.
                            File.WriteAllText(eaPath, content, System.Text.Encoding.Unicode);
                            written = true;
                        }
                        catch (System.IO.IOException ioEx)
                        {
                            // Only IOException (and its subclasses) is retried; any other
                            // exception, such as access denied, leaves the loop at once and goes
                            // to the outer catch.
                            retries--;
                            // Only on the last failed attempt is the error classified and
                            // rethrown; earlier failures just wait and retry.
                            if (retries == 0)
                            {
                                // Identifica se é lock de arquivo (HRESULT 0x80070020)
                                int hresult = System.Runtime.InteropServices.Marshal.GetHRForException(ioEx);
                                // 0x80070020 is the HRESULT form of the Windows sharing-violation
                                // error, meaning another process has the file open. The message
                                // checks also catch the same condition when it is reported only in
                                // text.
                                if (hresult == unchecked((int)0x80070020) || ioEx.Message.Contains("em uso") || ioEx.Message.Contains("0x80070020"))
                                {
                                    // This message does not contain "0x80070020" or "em uso", so
                                    // the outer catch shows it unchanged rather than replacing it
                                    // with its generic text.
                                    throw new Exception("O arquivo ScalperControl.mq5 está bloqueado. Feche o MetaTrader e o MetaEditor completamente e tente novamente.");
                                }
                                // Other IO errors are rethrown with "throw;", which keeps the
                                // original exception and stack for the outer catch.
                                throw;
                            }
                            // Pause before the next attempt; reached only while attempts remain.
                            System.Threading.Thread.Sleep(800);
                        }
                    }

                    // ETAPA 3: COMPILAÇÃO (OPCIONAL - NÃO CONTA PRA ERRO DE VALIDAÇÃO)
                    bool compiled = false;
                    // Everything in the compile step sits inside a try with an empty catch, so a
                    // missing editor, a failed launch or a timeout leaves compiled false and the
                    // install still counts as successful.
                    try 
                    {
                        // Busca o MetaEditor a partir do executável do MT5 detectado via origin.txt
                        if (!string.IsNullOrEmpty(target.ExePath))
                        {
                            // origin.txt may hold the install folder itself or the executable's path
                            string exeDir = Directory.Exists(target.ExePath) ? target.ExePath : Path.GetDirectoryName(target.ExePath);
                            // The editor is first looked for next to the terminal executable, in
                            // the folder derived from origin.txt.
                            string editor = Path.Combine(exeDir, "metaeditor64.exe");

                            // If it is not there, a fixed list of common install locations is
                            // tried, and the first one that exists wins.
                            if (!File.Exists(editor)) {
                                // Fallback para paths conhecidos comuns
                                string[] commonPaths = {
                                    @"C:\Program Files\MetaTrader 5\metaeditor64.exe",
                                    @"C:\Program Files\XM Global MT5\metaeditor64.exe",
                                    @"C:\Program Files\FTMO MetaTrader 5\metaeditor64.exe",
                                    @"C:\Program Files\OnEquity MetaTrader 5 Terminal\metaeditor64.exe"
                                };
                                // The loop breaks on the first hit, so list order decides which
                                // editor is used when several are installed.
                                foreach (var p in commonPaths) {
                                    if (File.Exists(p)) { editor = p; break; }
                                }
                            }

                            // If no editor was found anywhere, nothing is launched and the success
                            // dialog shows the manual compile steps.
                            if (File.Exists(editor))
                            {
                                // Remove o .ex5 antigo pra forçar a re-compilação com a licença nova
                                if (File.Exists(ex5Path)) { File.Delete(ex5Path); }

                                // The quotes around eaPath keep paths with spaces intact as one
                                // /compile argument. /log asks the editor to write a compile log,
                                // and the editor runs hidden without the shell.
                                var psi = new ProcessStartInfo {
                                    FileName = editor,
                                    Arguments = "/compile:\"" + eaPath + "\" /log",
                                    WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden,
                                    UseShellExecute = false
                                };
                                // The process is only started here; its exit code is not checked,
                                // because success is judged only by the .ex5 file appearing.
                                var proc = Process.Start(psi);
                                // Aguarda até 15 segundos pelo .ex5
                                for (int w = 0; w < 15000; w += 500) {
                                    // Polls every 500 ms: with w running from 0 to 14500, that is
                                    // 30 checks, or about 15 seconds at most.
                                    System.Threading.Thread.Sleep(500);
                                    // Because the old .ex5 was deleted before launch, a file found
                                    // here must come from this compile run.
                                    if (File.Exists(ex5Path)) { compiled = true; break; }
                                }
                                // If no output appeared during polling, the editor gets up to 5
                                // more seconds to exit, since the file may be written just before
                                // it does.
                                if (!compiled) { proc.WaitForExit(5000); }
                                // Last check after the wait, so a file written during the extra 5
                                // seconds still counts as compiled.
                                if (File.Exists(ex5Path)) { compiled = true; }
                            }
                        }
                    } catch { }

                    // ETAPA 4: EXIBE RESULTADO FINAL
                    Dispatcher.Invoke(() => { 
                        // Stored on the UI thread before ShowSuccessDialog reads it; the dialog
                        // takes this value rather than a parameter.
                        _compiled = compiled;
                        // The overlay is hidden before the dialog opens. The install button stays
                        // disabled, because the dialog always ends the process.
                        _loadingOverlay.Visibility = Visibility.Collapsed; 
                        // Runs inside the Invoke callback, so the modal dialog belongs to the UI
                        // thread while the worker waits for Invoke to return.
                        ShowSuccessDialog(); 
                    });
                }
                catch (Exception ex) 
                { 
                    // Failure path for registration, write and rethrown IO errors. It restores the
                    // form so the user can correct the key or close the terminal and press the
                    // button again.
                    Dispatcher.Invoke(() => { 
                        _loadingOverlay.Visibility = Visibility.Collapsed; 
                        // Re-enabling happens only here; after a failure the same key and
                        // selection can be submitted again.
                        _installBtn.IsEnabled = true; 
                        string msg = ex.Message;
                        // Worked example: an exception message containing "0x80070020" or "em uso"
                        // is replaced by the generic "close MetaTrader" text, while a message such
                        // as the invalid-key text is shown as it is.
                        if (msg.Contains("0x80070020") || msg.Contains("em uso")) {
                            msg = "O arquivo está sendo usado por outro programa. Feche o MetaTrader e tente novamente.";
                        }
                        // Every failure reaches the user as "Falha: " followed by the chosen
                        // message, in a modal error box.
                        MessageBox.Show("Falha: " + msg, "Erro de Instalação", MessageBoxButton.OK, MessageBoxImage.Error); 
                    }); 
                }
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Modal result dialog built in code. It must run on the UI thread, and it ends the process
        /// however it is closed.
        /// </summary>
        private void ShowSuccessDialog()
        {
            // The height depends on _compiled: 470 when compiled, 510 when not, to fit the
            // manual-compile steps box shown only in that case.
            var win = new Window { 
                Title = "Sucesso", 
                Width = 490, 
                Height = _compiled ? 470 : 510, 
                WindowStartupLocation = WindowStartupLocation.CenterScreen, 
                Background = _bg, 
                Foreground = Brushes.White, 
                ResizeMode = ResizeMode.NoResize 
            };
            var panel = new StackPanel { Margin = new Thickness(30) };
            panel.Children.Add(new TextBlock { Text = "✓ Instalado com Sucesso!", Foreground = _accent, FontSize = 22, FontWeight = FontWeights.Bold, HorizontalAlignment = HorizontalAlignment.Center });
            panel.Children.Add(new Border { Height = 15 });

            // Compiled case: only a short confirmation and a note on where to find the file in
            // MetaTrader.
            if (_compiled) {
                panel.Children.Add(new TextBlock { 
                    Text = "✓ ScalperControl compilado e pronto para uso!", 
                    TextAlignment = TextAlignment.Center,
                    Foreground = _accent, 
                    FontSize = 13, 
                    FontWeight = FontWeights.Bold,
                    Margin = new Thickness(0,0,0,10)
                });
                panel.Children.Add(new TextBlock { 
                    Text = "No MetaTrader 5, vá ao Navegador →\n'Asesores Expertos' (ou 'Expert Advisors')\ne arraste o ScalperControl para o gráfico.", 
                    TextAlignment = TextAlignment.Center, 
                    Foreground = Brushes.White, 
                    FontSize = 13, 
                    Margin = new Thickness(0,0,0,15)
                });
            } else {
                // Not-compiled case: a heading and a boxed list of manual compile steps, which is
                // why the dialog is taller.
                panel.Children.Add(new TextBlock { 
                    Text = "Arquivo instalado. Para ativar no MetaTrader:", 
                    TextAlignment = TextAlignment.Center, 
                    Foreground = Brushes.White, 
                    FontSize = 13, 
                    FontWeight = FontWeights.SemiBold,
                    Margin = new Thickness(0,0,0,8)
                });
                // Rounded dark box that groups the numbered steps so they read as one block.
                var compileInfo = new Border {
                    Background = _slate800,
                    CornerRadius = new CornerRadius(6),
                    Padding = new Thickness(15, 10, 15, 10),
                    Margin = new Thickness(0, 0, 0, 12)
                };
                compileInfo.Child = new TextBlock { 
                    Text = "1. No MetaTrader, pressione F4 para abrir o MetaEditor\n2. Abra o arquivo ScalperControl.mq5 na pasta Experts\n3. Pressione F7 para compilar\n4. Volte ao MT5 e clique com botão direito em\n   'Expert Advisors' → Atualizar (Refresh)", 
                    Foreground = Brushes.White, 
                    FontSize = 12,
                    LineHeight = 20
                };
                // Added only in the not-compiled branch; the compiled branch has no equivalent
                // box.
                panel.Children.Add(compileInfo);
            }

            // Aviso sobre WebRequest (obrigatório para funcionar)
            panel.Children.Add(new TextBlock { 
                Text = "⚠ Configuração OBRIGATÓRIA no MT5 (Ctrl+O):\nFerramentas → Opções → Expert Advisors → ativar 'Permitir WebRequests'\ne adicionar a URL:", 
                TextAlignment = TextAlignment.Center, 
                Foreground = _slate400, 
                FontSize = 11 
            });
            // Spacer between the web-request notice and the URL box.
            panel.Children.Add(new Border { Height = 8 });
            
            // Frames the service URL together with its copy button.
            var urlBorder = new Border {
                Background = _slate800,
                BorderBrush = _slate400,
                BorderThickness = new Thickness(1),
                Padding = new Thickness(10, 10, 10, 10),
                CornerRadius = new CornerRadius(5)
            };
            // Two columns: the star column gives the URL all remaining width, and the Auto column
            // sizes to the button.
            var urlPanel = new Grid();
            urlPanel.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            urlPanel.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            
            // API_BASE is shown as is. The TextBlock has no column set, so it sits in column 0.
            urlPanel.Children.Add(new TextBlock { Text = API_BASE, Foreground = new SolidColorBrush(Color.FromRgb(56, 189, 248)), VerticalAlignment = VerticalAlignment.Center });
            var copyBtn = new Button { Content = "COPIAR", Background = new SolidColorBrush(Color.FromRgb(51, 65, 85)), Foreground = Brushes.White, Padding = new Thickness(10, 5, 10, 5) };
            // Copies the same API_BASE constant that is displayed, so the copied text always
            // matches the shown URL.
            copyBtn.Click += (s, e) => {
                try {
                    // Clipboard.SetText can throw when another process holds the clipboard; the
                    // empty catch keeps the dialog open, and the label then stays "COPIAR".
                    System.Windows.Clipboard.SetText(API_BASE);
                    // Reached only after a successful copy, so "COPIADO!" confirms the clipboard
                    // really changed.
                    copyBtn.Content = "COPIADO!";
                } catch {}
            };
            // Places the button in the Auto column, to the right of the URL.
            Grid.SetColumn(copyBtn, 1);
            urlPanel.Children.Add(copyBtn);

            urlBorder.Child = urlPanel;
            panel.Children.Add(urlBorder);
            
            panel.Children.Add(new Border { Height = 30 });
            var closeBtn = new Button { Content = "FINALIZAR", Background = _accent, Foreground = Brushes.White, Height = 50, FontWeight = FontWeights.Bold };
            // Ends the process immediately from the button.
            closeBtn.Click += (s, e) => Environment.Exit(0);
            panel.Children.Add(closeBtn);
            // ShowDialog blocks until the window closes by any means, including the title-bar
            // close; Exit(0) then runs, so the process ends whichever way the dialog is dismissed.
            win.Content = panel; win.ShowDialog(); Environment.Exit(0);
        }

        /// <summary>
        /// Makes a value safe to place inside a double-quoted MQL5 string literal, converting one
        /// character at a time.
        /// </summary>
        private static string EscapeMqlString(string value)
        {
            // Null and empty both return an empty string, so a missing key or name becomes "" in
            // the generated text rather than failing.
            if (string.IsNullOrEmpty(value)) return "";
            // Capacity starts at the input length; escapes only lengthen the result and dropped
            // characters only shorten it.
            var sb = new System.Text.StringBuilder(value.Length);
            foreach (char c in value)
            {
                // Each character is handled once, so a backslash produced by an escape is never
                // escaped again. For example, ab"c\d becomes ab\"c\\d.
                switch (c)
                {
                    // Backslash is doubled first in meaning, so it cannot combine with the next
                    // character into an unintended escape.
                    case '\\': sb.Append("\\\\"); break;
                    case '"': sb.Append("\\\""); break;
                    // CR, LF and tab become their two-character escape forms, keeping the literal
                    // on one source line.
                    case '\r': sb.Append("\\r"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\t': sb.Append("\\t"); break;
                    default:
                        // Any other control character below space (U+0020) is dropped; all
                        // characters at or above space, including non-ASCII, pass through
                        // unchanged.
                        if (c >= ' ') sb.Append(c);
                        break;
                }
            }
            return sb.ToString();
        }

        /// <summary>Força as cores escuras em todos os elementos internos do ComboBox WPF</summary>
        private void DarkenComboBox()
        {
            // Recolours the template parts first, then re-applies the combo's own border and fill
            // below.
            DarkenElement(_brokerCombo);
            // Forçar borda verde e fundo escuro diretamente na ComboBox
            _brokerCombo.BorderBrush = _accent;
            _brokerCombo.BorderThickness = new Thickness(2);
            _brokerCombo.Background = _slate800;
        }

        /// <summary>
        /// Depth-first walk of the visual tree under obj, giving selected element types the dark
        /// fill or white text.
        /// </summary>
        private void DarkenElement(System.Windows.DependencyObject obj)
        {
            // VisualTreeHelper sees only the children that currently exist, which is why the combo
            // calls ApplyTemplate before the first walk.
            int count = System.Windows.Media.VisualTreeHelper.GetChildrenCount(obj);
            for (int i = 0; i < count; i++)
            {
                System.Windows.DependencyObject child = System.Windows.Media.VisualTreeHelper.GetChild(obj, i);
                // Item containers are skipped together with their whole subtree, so their style's
                // hover and selection triggers keep control of their colours.
                if (child is ComboBoxItem) continue;
                
                // Apenas alguns elementos receberão cores escuras para preservar o que precisa ser visível
                if (child is Border) ((Border)child).Background = _slate800;
                // Grid, ScrollViewer and StackPanel backgrounds are set as local values, which
                // override template and theme values for those parts.
                if (child is Grid) ((Grid)child).Background = _slate800;
                if (child is ScrollViewer) ((ScrollViewer)child).Background = _slate800;
                if (child is StackPanel) ((StackPanel)child).Background = _slate800;
                // The toggle button gets both a dark background and white foreground, so its arrow
                // and text stay visible on the dark fill.
                if (child is System.Windows.Controls.Primitives.ToggleButton) 
                {
                    ((System.Windows.Controls.Primitives.ToggleButton)child).Background = _slate800;
                    ((System.Windows.Controls.Primitives.ToggleButton)child).Foreground = Brushes.White;
                }
                // TextBlocks only get a white foreground, with no background change, so text
                // anywhere in the template is readable on the dark fills.
                if (child is TextBlock) ((TextBlock)child).Foreground = Brushes.White;
                
                // Recursion goes into every child except item containers, so nested template parts
                // at any depth are reached.
                DarkenElement(child);
            }
        }

        /// <summary>
        /// Returns the MQL5 source text that OnInstallClick writes to disk, with its service URLs
        /// pointed at API_BASE.
        /// </summary>
        private string GetMq5()
        {
            // Base64 fragments that are joined in order and decoded as one string; their order
            // matters, because each piece continues the previous one.
            string[] parts = new string[] {
                "77u/Ly8rLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tKwovL3wgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgU2NhbHBlckNvbnRyb2wubXE1IHwKLy98ICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgIENvcHlyaWdodCAyMDI2LCBNb2lzZXNDb3N0YVRyYWRlciB8Ci8vfCAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgIGh0dHBzOi8vd3d3Lm1xbDUuY29tIHwKLy8rLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tKwojcHJvcGVydHkgY29weXJp",
                "Z2h0ICAgIlZpc2l0ZTogaW5zdGFncmFtLmNvbS9tb2lzZXNjb3N0YXRyYWRlciIKI3Byb3BlcnR5IGxpbmsgICAgICAgICJodHRwczovL3d3dy5pbnN0YWdyYW0uY29tL21vaXNlc2Nvc3RhdHJhZGVyP2lnc2g9TVc1eE1qSTJaak52TlRneGVBPT0iCiNwcm9wZXJ0eSB2ZXJzaW9uICAgICAiMS4xMSIKI3Byb3BlcnR5IGRlc2NyaXB0aW9uICJTY2FscGVyIENvbnRyb2wgLSBQYXJ0aWFsIENsb3NlIG9uIEtleSBQcmVzcyIKI3Byb3BlcnR5IGRlc2NyaXB0aW9uICJATW9pc2VzQ29zdGFUcmFkZXIiCiNwcm9wZXJ0eSBzdHJpY3QKCiNpbmNsdWRlIDxUcmFkZVxUcmFkZS5tcWg+CiAKLy8tLS0gSW1wb3J0IGZyb20gdXNlcjMyLmRsbCB0byB0cmFjayBwaHlzaWNh",
                "bCBrZXlib2FyZCBzdGF0ZQojaW1wb3J0ICJ1c2VyMzIuZGxsIgppbnQgR2V0QXN5bmNLZXlTdGF0ZShpbnQgdktleSk7CiNpbXBvcnQKLy8tLS0gS2V5Ym9hcmQgRW51bWVyYXRpb24gZm9yIGVhc3kgc2VsZWN0aW9uCmVudW0gRU5VTV9LRVlTCnsKICAgS18wPTQ4LCBLXzE9NDksIEtfMj01MCwgS18zPTUxLCBLXzQ9NTIsIEtfNT01MywgS182PTU0LCBLXzc9NTUsIEtfOD01NiwgS185PTU3LAogICBLX0E9NjUsIEtfQj02NiwgS19DPTY3LCBLX0Q9NjgsIEtfRT02OSwgS19GPTcwLCBLX0c9NzEsIEtfSD03MiwgS19JPTczLCBLX0o9NzQsCiAgIEtfSz03NSwgS19MPTc2LCBLX009NzcsIEtfTj03OCwgS19PPTc5LCBLX1A9ODAsIEtfUT04MSwgS19SPTgyLCBL",
                "X1M9ODMsIEtfVD04NCwKICAgS19VPTg1LCBLX1Y9ODYsIEtfVz04NywgS19YPTg4LCBLX1k9ODksIEtfWj05MCwKICAgTnVtcGFkXzA9OTYsIE51bXBhZF8xPTk3LCBOdW1wYWRfMj05OCwgTnVtcGFkXzM9OTksIE51bXBhZF80PTEwMCwgTnVtcGFkXzU9MTAxLCBOdW1wYWRfNj0xMDIsIE51bXBhZF83PTEwMywgTnVtcGFkXzg9MTA0LCBOdW1wYWRfOT0xMDUsCiAgIE51bXBhZF9NdWx0PTEwNiwgTnVtcGFkX0FkZD0xMDcsIE51bXBhZF9TdWI9MTA5LCBOdW1wYWRfRG90PTExMCwgTnVtcGFkX0Rpdj0xMTEsCiAgIEYxPTExMiwgRjI9MTEzLCBGMz0xMTQsIEY0PTExNSwgRjU9MTE2LCBGNj0xMTcsIEY4PTExOSwgRjk9MTIwLCBGMTA9MTIxLCBGMTE9MTIyLCBG",
                "MTI9MTIzLAogICBTcGFjZT0zMiwgRW50ZXI9MTMsIFRhYj05LCBFc2M9MjcsIEJhY2tzcGFjZT04LCBEZWxldGU9NDYsIFVwPTM4LCBEb3duPTQwLCBMZWZ0PTM3LCBSaWdodD0zOQp9OwoKLy8tLS0gRGVmYXVsdCBwYXJhbWV0ZXJzCi8vLS0tIERlZmF1bHQgcGFyYW1ldGVycwppbnB1dCBncm91cCAiLS0tIE9QRVJBQ0lPTkFMIChBVElWTyBBVFVBTCkgLS0tIgppbnB1dCBFTlVNX0tFWVMgSW5wS2V5QnV5ICAgICAgICAgICAgICAgPSBOdW1wYWRfNjsgICAvLyBBdGFsaG8gZGUgQ29tcHJhCmlucHV0IEVOVU1fS0VZUyBJbnBLZXlTZWxsICAgICAgICAgICAgICA9IE51bXBhZF80OyAgIC8vIEF0YWxobyBkZSBWZW5kYQppbnB1dCBFTlVNX0tFWVMgSW5wS2V5",
                "UGFydGlhbCAgICAgICAgICAgPSBOdW1wYWRfRGl2OyAvLyBBdGFsaG8gZGUgUGFyY2lhbCAoLykKaW5wdXQgRU5VTV9LRVlTIElucEtleUxvdEluYyAgICAgICAgICAgID0gS19TOyAgICAgICAgLy8gQXVtZW50YXIgTG90ZSAoKy8tKQppbnB1dCBFTlVNX0tFWVMgSW5wS2V5TG90RGVjICAgICAgICAgICAgPSBLX0E7ICAgICAgICAvLyBEaW1pbnVpciBMb3RlICgrLy0pCgppbnB1dCBncm91cCAiLS0tIEdFUkVOQ0lBTUVOVE8gKEFUSVZPIEFUVUFMKSAtLS0iCmlucHV0IEVOVU1fS0VZUyBJbnBLZXlDbG9zZVByb2ZpdFN5bSAgICA9IE51bXBhZF8xOyAgIC8vIEZlY2hhciBMdWNybyAoQXRpdm8pCmlucHV0IEVOVU1fS0VZUyBJbnBLZXlDbG9zZUxvc3NTeW0g",
                "ICAgICA9IE51bXBhZF8yOyAgIC8vIEZlY2hhciBQcmVqdcOtem8gKEF0aXZvKQppbnB1dCBFTlVNX0tFWVMgSW5wS2V5QkVSaXNrU3ltICAgICAgICAgPSBOdW1wYWRfMzsgICAvLyBCcmVhayBFdmVuIChBdGl2bykKaW5wdXQgRU5VTV9LRVlTIElucEtleVRyYWlsaW5nU3RvcFN5bSAgID0gTnVtcGFkX011bHQ7IC8vIFRyYWlsaW5nIFN0b3AgKEF0aXZvKSAqCmlucHV0IGludCAgICAgICBJbnBUcmFpbGluZ1BvaW50cyAgICAgICA9IDMwMDsgICAgICAgIC8vIFBvbnRvcyBwLyBUcmFpbGluZyBTdG9wCgppbnB1dCBncm91cCAiLS0tIEdFUkVOQ0lBTUVOVE8gKEdFUkFMIC0gVE9ET1MpIC0tLSIKaW5wdXQgRU5VTV9LRVlTIElucEtleUNsb3NlUHJvZml0R2xv",
                "YmFsID0gTnVtcGFkXzc7ICAgLy8gRmVjaGFyIEx1Y3JvIChHZXJhbCkKaW5wdXQgRU5VTV9LRVlTIElucEtleUNsb3NlTG9zc0dsb2JhbCAgID0gTnVtcGFkXzg7ICAgLy8gRmVjaGFyIFByZWp1w616byAoR2VyYWwpCmlucHV0IEVOVU1fS0VZUyBJbnBLZXlCRVJpc2tHbG9iYWwgICAgICA9IE51bXBhZF85OyAgIC8vIEJyZWFrIEV2ZW4gKEdlcmFsKQppbnB1dCBpbnQgICAgICAgSW5wQkVQb2ludHMgICAgICAgICAgICAgPSAxMDsgICAgICAgICAvLyBQb250b3MgVHJhdmEgKEJyZWFrLUV2ZW4pCmlucHV0IGRvdWJsZSAgICBJbnBMb3RTdGVwICAgICAgICAgICAgICA9IDAuMDE7ICAgICAgIC8vIEluY3JlbWVudG8gZGUgTG90ZSAoKy8tKQoKaW5wdXQgZ3Jv",
                "dXAgIi0tLSBMSUNFTsOHQSBFIFNFR1VSQU7Dh0EgLS0tIgpzdHJpbmcgICAgSW5wTGljZW5zZUtleSAgICAgICAgICAgPSAie0tFWV9UQUd9IjsgLy8gTGljZW5zZSBFbWJlZGRlZApzdHJpbmcgICAgSW5wQ2xpZW50TmFtZSAgICAgICAgICAgPSAie05BTUVfVEFHfSI7ICAgICAgICAgICAgIC8vIE5hbWUgRW1iZWRkZWQKCi8vLS0tIENvbnN0YW50cwojZGVmaW5lIEtFWV9UT0dHTEUgICAgICAgIDE5MiAvLyBWS19PRU1fMyAoQ29tbW9ubHkgJyAvIGAgbmV4dCB0byAxIG9uIG1hbnkgbGF5b3V0cykKI2RlZmluZSBPQkpfQkcgICAgICAgICAgICAiU0NfQkciCgojZGVmaW5lIE9CSl9MT1RfRURJVCAgICAgICJTQ19Mb3RFZGl0IgojZGVmaW5lIE9CSl9TVEFU",
                "VVNfTEFCRUwgICJTQ19TdGF0dXNMYWJlbCIKI2RlZmluZSBPQkpfTE9UX0lOQyAgICAgICAiU0NfTG90SW5jIgojZGVmaW5lIE9CSl9MT1RfREVDICAgICAgICJTQ19Mb3REZWMiCiNkZWZpbmUgT0JKX1BPV0VSX0JUTiAgICAgIlNDX1Bvd2VyQnRuIgojZGVmaW5lIE9CSl9TSE9SVENVVCAgICAgICJTQ19TaG9ydGN1dCIKCgovLy0tLSBHbG9iYWwgdmFyaWFibGVzCkNUcmFkZSB0cmFkZTsKZG91YmxlIGN1cnJlbnRMb3QgPSAwLjUwOwppbnQgICAgcGFuZWxYID0gMjAwOwppbnQgICAgcGFuZWxZID0gMTAwOwpib29sICAgaXNEcmFnZ2luZyA9IGZhbHNlOwpib29sICAgaXNBY3RpdmUgPSBmYWxzZTsKCgoKaW50ICAgIGRyYWdPZmZzZXRYID0gMDsKaW50ICAg",
                "IGRyYWdPZmZzZXRZID0gMDsKCmJvb2wgICBpc0hvbGRpbmdJbmMgPSBmYWxzZTsKYm9vbCAgIGlzSG9sZGluZ0RlYyA9IGZhbHNlOwp1aW50ICAgaG9sZFN0YXJ0VGltZSA9IDA7CgovLyBWYXJpw6F2ZWwgcGFyYSBzaW5jcm9uaXphw6fDo28gZ2xvYmFsIGRlIGVzdGFkbwpzdHJpbmcgZ3ZBY3RpdmUgPSAiU0NfR2xvYmFsX0FjdGl2ZSI7CnN0cmluZyBndlBvc1ggICA9ICJTQ19HbG9iYWxfWCI7CnN0cmluZyBndlBvc1kgICA9ICJTQ19HbG9iYWxfWSI7Cgpib29sICAgYmxvY2tCdXkgPSBmYWxzZTsKYm9vbCAgIGJsb2NrU2VsbCA9IGZhbHNlOwpzdHJpbmcgZ1Nlc3Npb25JZCA9ICIiOyAvLyBHbG9iYWwgc3RvcmFnZSBmb3IgaGVhcnRiZWF0CnVpbnQgICBs",
                "YXN0SGVhcnRiZWF0ID0gMDsKCi8vKy0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLSsKLy98IENoZWNrIExpY2Vuc2UgdmlhIFdlYlJlcXVlc3QgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgfAovLystLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0rCmJvb2wgQ2hlY2tMaWNlbnNlKCkKewogICBQcmludCgiVmVyaWZpY2FuZG8gbGljZW7Dp2Egbm8gc2Vydmlkb3IuLi4iKTsKICAgCiAgIC8vIFVSTCBkZSBQcm9kdcOnw6NvIChIVFRQUyBwYXJhIGV2aXRhciBibG9xdWVpb3MpCiAgIHN0cmluZyB1cmwg",
                "PSAiaHR0cHM6Ly9hcGkuc2NhbHBlcmNvbnRyb2wucHJvL2FwaS9tcWw1L3ZhbGlkYXRlIjsKICAgLy8gRmFsbGJhY2sgZW0gY2FzbyBkZSBlcnJvIGRlIEROUyBvdSBTU0wKICAgc3RyaW5nIGZhbGxiYWNrX3VybCA9ICJodHRwczovL3NjYWxwZXJjb250cm9sLnByby9hcGkvbXFsNS92YWxpZGF0ZSI7CiAgIAogICBzdHJpbmcgY29va2llID0gIiIsIGhlYWRlcnMgPSAiQ29udGVudC1UeXBlOiBhcHBsaWNhdGlvbi94LXd3dy1mb3JtLXVybGVuY29kZWRcclxuIjsKICAgLy8gTW9udGEgb3MgcGFyw6JtZXRyb3MgcXVlIHNlcsOjbyBlbnZpYWRvcyBwYXJhIG8gc2Vydmlkb3IKICAgc3RyaW5nIGNvbXB1dGVyID0gVGVybWluYWxJbmZvU3RyaW5nKFRFUk1JTkFM",
                "X0NPTU1PTkRBVEFfUEFUSCk7IC8vIENhbWluaG8gw7puaWNvIHBvciBQQy9Vc3XDoXJpbwogICBTdHJpbmdSZXBsYWNlKGNvbXB1dGVyLCAiXFwiLCAiLyIpOwogICBzdHJpbmcgcmVxID0gImFjY291bnQ9IiArIEludGVnZXJUb1N0cmluZyhBY2NvdW50SW5mb0ludGVnZXIoQUNDT1VOVF9MT0dJTikpICsgCiAgICAgICAgICAgICAgICAiJmtleT0iICsgSW5wTGljZW5zZUtleSArIAogICAgICAgICAgICAgICAgIiZtYWNoaW5lX2lkPSIgKyBjb21wdXRlciArCiAgICAgICAgICAgICAgICAiJm5hbWU9IiArIElucENsaWVudE5hbWUgKwogICAgICAgICAgICAgICAgIiZ2ZXJzaW9uPTEuMTAiOwogICAKICAgY2hhciBwb3N0W10sIHJlc3VsdFtdOwogICBTdHJp",
                "bmdUb0NoYXJBcnJheShyZXEsIHBvc3QpOwogICAKICAgUmVzZXRMYXN0RXJyb3IoKTsKICAgLy8gVGVudGF0aXZhIDE6IFVSTCBQcmluY2lwYWwgKERvbcOtbmlvIEhUVFBTKQogICBpbnQgcmVzID0gV2ViUmVxdWVzdCgiUE9TVCIsIHVybCwgY29va2llLCBOVUxMLCA1MDAwLCBwb3N0LCBBcnJheVNpemUocG9zdCktMSwgcmVzdWx0LCBoZWFkZXJzKTsKICAgCiAgIGlmKHJlcyA9PSAtMSkgLy8gRmFsaGEgbm8gZG9tw61uaW8sIHRlbnRhIElQIGRpcmV0bwogICB7CiAgICAgIFByaW50KCJGYWxoYSBubyBkb23DrW5pbyBwcmluY2lwYWwuIFRlbnRhbmRvIGZhbGxiYWNrIHZpYSBJUC4uLiIpOwogICAgICBSZXNldExhc3RFcnJvcigpOwogICAgICByZXMgPSBX",
                "ZWJSZXF1ZXN0KCJQT1NUIiwgZmFsbGJhY2tfdXJsLCBjb29raWUsIE5VTEwsIDUwMDAsIHBvc3QsIEFycmF5U2l6ZShwb3N0KS0xLCByZXN1bHQsIGhlYWRlcnMpOwogICB9CiAgIAogICBpZihyZXMgPT0gLTEpIC8vIEVycm8gZW0gYW1iYXMgYXMgdGVudGF0aXZhcwogICB7CiAgICAgIEFsZXJ0KCJFUlJPIERFIENPTkVYw4NPOiBWZXJpZmlxdWUgc3VhIGludGVybmV0IGUgcGVybWl0YSBhIFVSTCBubyBNZXRhVHJhZGVyLiIpOwogICAgICByZXR1cm4gZmFsc2U7CiAgIH0KICAgCiAgIHN0cmluZyBzZXJ2ZXJSZXNwb25zZSA9IENoYXJBcnJheVRvU3RyaW5nKHJlc3VsdCk7CiAgIFByaW50KCJSZXNwb3N0YSBkbyBzZXJ2aWRvciBkZSBsaWNlbsOnYXM6ICIs",
                "IHNlcnZlclJlc3BvbnNlKTsKICAgCiAgIC8vIE8gc2Vydmlkb3IgZGV2ZSByZXRvcm5hciAiQVVUSE9SSVpFRF9ORVdfU0VTU0lPTjpzZXNzaW9uX2lkIiAKICAgaWYoU3RyaW5nRmluZChzZXJ2ZXJSZXNwb25zZSwgIkFVVEhPUklaRUQiKSA+PSAwKQogICB7CiAgICAgIHN0cmluZyBwYXJ0c1tdOwogICAgICBpZihTdHJpbmdTcGxpdChzZXJ2ZXJSZXNwb25zZSwgJzonLCBwYXJ0cykgPj0gMikKICAgICAgewogICAgICAgICBnU2Vzc2lvbklkID0gcGFydHNbMV07CiAgICAgIH0KICAgICAgUHJpbnQoIkxpY2Vuw6dhIEF1dGVudGljYWRhISBTZXNzw6NvOiAiLCBnU2Vzc2lvbklkKTsKICAgICAgcmV0dXJuIHRydWU7CiAgIH0KICAgZWxzZQogICB7CiAgICAg",
                "IEFsZXJ0KCJMSUNFTsOHQSBCTE9RVUVBREE6ICIsIHNlcnZlclJlc3BvbnNlKTsKICAgICAgcmV0dXJuIGZhbHNlOwogICB9Cn0KCi8vKy0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLSsKLy98IFNlbmQgSGVhcnRiZWF0IHRvIGtlZXAgc2Vzc2lvbiBhbGl2ZSAgICAgICAgICAgICAgICAgICAgICAgICAgICAgfAovLystLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0rCnZvaWQgU2VuZEhlYXJ0YmVhdCgpCnsKICAgaWYoZ1Nlc3Npb25JZCA9PSAiIikgcmV0dXJuOwogICAKICAgc3RyaW5nIHVybCA9ICJodHRwczovL2Fw",
                "aS5zY2FscGVyY29udHJvbC5wcm8vYXBpL21xbDUvaGVhcnRiZWF0IjsKICAgc3RyaW5nIGhlYWRzID0gIkNvbnRlbnQtVHlwZTogYXBwbGljYXRpb24veC13d3ctZm9ybS11cmxlbmNvZGVkXHJcbiI7CiAgIHN0cmluZyByZXEgPSAia2V5PSIgKyBJbnBMaWNlbnNlS2V5ICsgIiZzZXNzaW9uX2lkPSIgKyBnU2Vzc2lvbklkICsgIiZ2ZXJzaW9uPTEuMTAiOwogICAKICAgY2hhciBwb3N0W10sIHJlc19jaGFyW107CiAgIFN0cmluZ1RvQ2hhckFycmF5KHJlcSwgcG9zdCk7CiAgIAogICBpbnQgcmVzID0gV2ViUmVxdWVzdCgiUE9TVCIsIHVybCwgIiIsIE5VTEwsIDMwMDAsIHBvc3QsIEFycmF5U2l6ZShwb3N0KS0xLCByZXNfY2hhciwgaGVhZHMpOwogICAKICAg",
                "aWYocmVzID09IC0xKSAvLyBGYWxsYmFjayBmb3IgaGVhcnRiZWF0IHRvbwogICB7CiAgICAgIHN0cmluZyBmYWxsYmFja191cmwgPSAiaHR0cHM6Ly9zY2FscGVyY29udHJvbC5wcm8vYXBpL21xbDUvaGVhcnRiZWF0IjsKICAgICAgcmVzID0gV2ViUmVxdWVzdCgiUE9TVCIsIGZhbGxiYWNrX3VybCwgIiIsIE5VTEwsIDMwMDAsIHBvc3QsIEFycmF5U2l6ZShwb3N0KS0xLCByZXNfY2hhciwgaGVhZHMpOwogICB9CiAgIAogICBpZihyZXMgIT0gMjAwKSBQcmludCgiRXJybyBhbyBlbnZpYXIgSGVhcnRiZWF0OiAiLCByZXMpOwp9CgovLystLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0rCi8v",
                "fCBJbmZvcm0gc2VydmVyIGFib3V0IGxvZ291dCAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICB8Ci8vKy0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLSsKdm9pZCBTZW5kTG9nb3V0KCkKewogICBpZihnU2Vzc2lvbklkID09ICIiKSByZXR1cm47CiAgIAogICBzdHJpbmcgdXJsID0gImh0dHBzOi8vYXBpLnNjYWxwZXJjb250cm9sLnByby9hcGkvbXFsNS9sb2dvdXQiOwogICBzdHJpbmcgaGVhZHMgPSAiQ29udGVudC1UeXBlOiBhcHBsaWNhdGlvbi94LXd3dy1mb3JtLXVybGVuY29kZWRcclxuIjsKICAgc3RyaW5nIHJlcSA9ICJrZXk9IiArIElucExpY2Vuc2VLZXkg",
                "KyAiJnNlc3Npb25faWQ9IiArIGdTZXNzaW9uSWQ7CiAgIAogICBjaGFyIHBvc3RbXSwgcmVzX2NoYXJbXTsKICAgU3RyaW5nVG9DaGFyQXJyYXkocmVxLCBwb3N0KTsKICAgCiAgIGludCByZXMgPSBXZWJSZXF1ZXN0KCJQT1NUIiwgdXJsLCAiIiwgTlVMTCwgMzAwMCwgcG9zdCwgQXJyYXlTaXplKHBvc3QpLTEsIHJlc19jaGFyLCBoZWFkcyk7CiAgIFByaW50KCJMb2dvdXQgZW52aWFkbyBhbyBzZXJ2aWRvci4gQ8OzZGlnbzogIiwgcmVzKTsKfQoKLy8rLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tKwppbnQgT25Jbml0KCkKewogICAvLyAxLiBDaGVjYWdlbSBkZSBMaWNlbsOnYSBPbmxp",
                "bmUKICAgaWYoIUNoZWNrTGljZW5zZSgpKQogICB7CiAgICAgIFByaW50KCJFeGVjdcOnw6NvIGJsb3F1ZWFkYSBwZWxvIHNpc3RlbWEgZGUgbGljZW7Dp2FzLiIpOwogICAgICByZXR1cm4oSU5JVF9GQUlMRUQpOwogICB9CgogICBjdXJyZW50TG90ID0gU3ltYm9sSW5mb0RvdWJsZShfU3ltYm9sLCBTWU1CT0xfVk9MVU1FX01JTik7CiAgIENoYXJ0U2V0SW50ZWdlcigwLCBDSEFSVF9FVkVOVF9NT1VTRV9NT1ZFLCB0cnVlKTsKCiAgIGlmKEdsb2JhbFZhcmlhYmxlQ2hlY2soZ3ZQb3NYKSkgcGFuZWxYID0gKGludClHbG9iYWxWYXJpYWJsZUdldChndlBvc1gpOwogICBpZihHbG9iYWxWYXJpYWJsZUNoZWNrKGd2UG9zWSkpIHBhbmVsWSA9IChpbnQpR2xvYmFs",
                "VmFyaWFibGVHZXQoZ3ZQb3NZKTsKCiAgIC8vIFNpbmNyb25pemFyIGVzdGFkbyBpbmljaWFsIGNvbSBvdXRyb3MgRUFzCiAgIGlmKEdsb2JhbFZhcmlhYmxlQ2hlY2soZ3ZBY3RpdmUpKQogICAgICBpc0FjdGl2ZSA9IChib29sKUdsb2JhbFZhcmlhYmxlR2V0KGd2QWN0aXZlKTsKICAgZWxzZQogICAgICBHbG9iYWxWYXJpYWJsZVNldChndkFjdGl2ZSwgaXNBY3RpdmUpOwoKICAgQ3JlYXRlTG90VUkoKTsKICAgCiAgIFByaW50KCJTY2FscGVyQ29udHJvbCBpbmljaWFkby4iKTsKICAgdHJhZGUuU2V0RXhwZXJ0TWFnaWNOdW1iZXIoMTIzNDU2KTsgCiAgIEV2ZW50U2V0TWlsbGlzZWNvbmRUaW1lcigxNTApOyAvLyBUaW1lciBwYXJhIEF1dG8tUmVwZWF0CiAg",
                "IHJldHVybihJTklUX1NVQ0NFRURFRCk7Cn0KCi8vKy0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLSsKLy98IEV4cGVydCBkZWluaXRpYWxpemF0aW9uIGZ1bmN0aW9uICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgfAovLystLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0rCnZvaWQgT25EZWluaXQoY29uc3QgaW50IHJlYXNvbikKewogICBTZW5kTG9nb3V0KCk7IC8vIEluZm9ybWEgYW8gc2l0ZSBxdWUgbyByb2LDtCBmb2kgZmVjaGFkbwogICBPYmplY3REZWxldGUoMCwgT0JKX0JHKTsKICAgT2JqZWN0RGVs",
                "ZXRlKDAsIE9CSl9MT1RfRURJVCk7CiAgIE9iamVjdERlbGV0ZSgwLCBPQkpfU1RBVFVTX0xBQkVMKTsKICAgT2JqZWN0RGVsZXRlKDAsIE9CSl9MT1RfSU5DKTsKICAgT2JqZWN0RGVsZXRlKDAsIE9CSl9MT1RfREVDKTsKICAgT2JqZWN0RGVsZXRlKDAsIE9CSl9QT1dFUl9CVE4pOwogICBPYmplY3REZWxldGUoMCwgT0JKX1NIT1JUQ1VUKTsKICAgRXZlbnRLaWxsVGltZXIoKTsKfQoKLy8rLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tKwovL3wgT25DaGFydEV2ZW50IGZ1bmN0aW9uICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICB8Ci8vKy0tLS0tLS0tLS0t",
                "LS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLSsKdm9pZCBPbkNoYXJ0RXZlbnQoY29uc3QgaW50IGlkLAogICAgICAgICAgICAgICAgICBjb25zdCBsb25nICZscGFyYW0sCiAgICAgICAgICAgICAgICAgIGNvbnN0IGRvdWJsZSAmZHBhcmFtLAogICAgICAgICAgICAgICAgICBjb25zdCBzdHJpbmcgJnNwYXJhbSkKewogICAvLy0tLSBEZWJ1ZzogTG9nYXIgVFVETyBleGNldG8gbW92aW1lbnRvIGRlIG1vdXNlIChJRCAxKQogICAvLyBpZihpZCAhPSAxKSAKICAgLy8gICAgUHJpbnQoIkVBX0RFQlVHOiBJRD0iLCBpZCwgIiBzcGFyYW09JyIsIHNwYXJhbSwgIicgbHBhcmFtPSIsIGxwYXJhbSk7CgogICAvLy0t",
                "LSBNb3VzZSBFdmVudHMgKERyYWdnaW5nKQogICBpZihpZCA9PSBDSEFSVEVWRU5UX01PVVNFX01PVkUpCiAgIHsKICAgICAgaW50IHggPSAoaW50KWxwYXJhbTsKICAgICAgaW50IHkgPSAoaW50KWRwYXJhbTsKICAgICAgaW50IGJ1dHRvbnMgPSAoaW50KXNwYXJhbTsKICAgICAgCiAgICAgIGlmKChidXR0b25zICYgMSkgPT0gMSkgLy8gTGVmdCBidXR0b24gZG93bgogICAgICB7CiAgICAgICAgIC8vIERyYWdnaW5nIGxvZ2ljCiAgICAgICAgIGlmKCFpc0RyYWdnaW5nICYmICFpc0hvbGRpbmdJbmMgJiYgIWlzSG9sZGluZ0RlYykKICAgICAgICAgewogICAgICAgICAgICBpZih4ID49IHBhbmVsWCAmJiB4IDw9IHBhbmVsWCArIDE2MCAmJiB5ID49IHBhbmVs",
                "WSAmJiB5IDw9IHBhbmVsWSArIDYwKQogICAgICAgICAgICB7CiAgICAgICAgICAgICAgIC8vIEV4Y2x1ZGUgYnV0dG9ucyBmcm9tIGRyYWdnaW5nIGFyZWEKICAgICAgICAgICAgICAgYm9vbCBpbkluYyA9ICh4ID49IHBhbmVsWCArIDEyMCAmJiB4IDw9IHBhbmVsWCArIDE1MCAmJiB5ID49IHBhbmVsWSArIDQ4ICYmIHkgPD0gcGFuZWxZICsgNzMpOwogICAgICAgICAgICAgICBib29sIGluRGVjID0gKHggPj0gcGFuZWxYICsgMTAgJiYgeCA8PSBwYW5lbFggKyA0MCAmJiB5ID49IHBhbmVsWSArIDQ4ICYmIHkgPD0gcGFuZWxZICsgNzMpOwogICAgICAgICAgICAgICAKICAgICAgICAgICAgICAgaWYoIWluSW5jICYmICFpbkRlYykKICAgICAgICAgICAgICAg",
                "ewogICAgICAgICAgICAgICAgICBpc0RyYWdnaW5nID0gdHJ1ZTsKICAgICAgICAgICAgICAgICAgZHJhZ09mZnNldFggPSB4IC0gcGFuZWxYOwogICAgICAgICAgICAgICAgICBkcmFnT2Zmc2V0WSA9IHkgLSBwYW5lbFk7CiAgICAgICAgICAgICAgICAgIENoYXJ0U2V0SW50ZWdlcigwLCBDSEFSVF9NT1VTRV9TQ1JPTEwsIGZhbHNlKTsKICAgICAgICAgICAgICAgfQogICAgICAgICAgICB9CiAgICAgICAgIH0KICAgICAgICAgCiAgICAgICAgIGlmKGlzRHJhZ2dpbmcpCiAgICAgICAgIHsKICAgICAgICAgICAgcGFuZWxYID0geCAtIGRyYWdPZmZzZXRYOwogICAgICAgICAgICBwYW5lbFkgPSB5IC0gZHJhZ09mZnNldFk7CiAgICAgICAgICAgIFVwZGF0ZVVJ",
                "UG9zaXRpb24oKTsKICAgICAgICAgfQogICAgICAgICAKICAgICAgICAgLy8gQXV0by1SZXBlYXQgRGV0ZWN0aW9uCiAgICAgICAgIGJvb2wgbmV3SG9sZGluZ0luYyA9ICh4ID49IHBhbmVsWCArIDEyMCAmJiB4IDw9IHBhbmVsWCArIDE1MCAmJiB5ID49IHBhbmVsWSArIDQ4ICYmIHkgPD0gcGFuZWxZICsgNzMpOwogICAgICAgICBib29sIG5ld0hvbGRpbmdEZWMgPSAoeCA+PSBwYW5lbFggKyAxMCAmJiB4IDw9IHBhbmVsWCArIDQwICYmIHkgPj0gcGFuZWxZICsgNDggJiYgeSA8PSBwYW5lbFkgKyA3Myk7CiAgICAgICAgIAogICAgICAgICBpZigobmV3SG9sZGluZ0luYyAmJiAhaXNIb2xkaW5nSW5jKSB8fCAobmV3SG9sZGluZ0RlYyAmJiAhaXNIb2xkaW5n",
                "RGVjKSkKICAgICAgICAgICAgaG9sZFN0YXJ0VGltZSA9IEdldFRpY2tDb3VudCgpOwogICAgICAgICAgICAKICAgICAgICAgaXNIb2xkaW5nSW5jID0gbmV3SG9sZGluZ0luYzsKICAgICAgICAgaXNIb2xkaW5nRGVjID0gbmV3SG9sZGluZ0RlYzsKICAgICAgfQogICAgICBlbHNlCiAgICAgIHsKICAgICAgICAgaWYoaXNEcmFnZ2luZykKICAgICAgICAgewogICAgICAgICAgICBpc0RyYWdnaW5nID0gZmFsc2U7CiAgICAgICAgICAgIENoYXJ0U2V0SW50ZWdlcigwLCBDSEFSVF9NT1VTRV9TQ1JPTEwsIHRydWUpOwogICAgICAgICAgICBHbG9iYWxWYXJpYWJsZVNldChndlBvc1gsIHBhbmVsWCk7CiAgICAgICAgICAgIEdsb2JhbFZhcmlhYmxlU2V0KGd2UG9z",
                "WSwgcGFuZWxZKTsKICAgICAgICAgfQogICAgICAgICBpc0hvbGRpbmdJbmMgPSBmYWxzZTsKICAgICAgICAgaXNIb2xkaW5nRGVjID0gZmFsc2U7CiAgICAgIH0KICAgfQoKICAgLy8tLS0gT2JqZWN0IENsaWNrcwogICBpZihpZCA9PSBDSEFSVEVWRU5UX09CSkVDVF9DTElDSykKICAgewogICAgICBpZihzcGFyYW0gPT0gT0JKX0xPVF9JTkMpCiAgICAgIHsKICAgICAgICAgY3VycmVudExvdCA9IE5vcm1hbGl6ZUxvdChjdXJyZW50TG90ICsgR2V0RWZmZWN0aXZlTG90U3RlcCgpKTsKICAgICAgICAgU3luY0xvdFVJKCk7CiAgICAgICAgIE9iamVjdFNldEludGVnZXIoMCwgT0JKX0xPVF9JTkMsIE9CSlBST1BfU1RBVEUsIGZhbHNlKTsKICAgICAgfQogICAg",
                "ICBlbHNlIGlmKHNwYXJhbSA9PSBPQkpfTE9UX0RFQykKICAgICAgewogICAgICAgICBjdXJyZW50TG90ID0gTm9ybWFsaXplTG90KGN1cnJlbnRMb3QgLSBHZXRFZmZlY3RpdmVMb3RTdGVwKCkpOwogICAgICAgICBTeW5jTG90VUkoKTsKICAgICAgICAgT2JqZWN0U2V0SW50ZWdlcigwLCBPQkpfTE9UX0RFQywgT0JKUFJPUF9TVEFURSwgZmFsc2UpOwogICAgICB9CiAgICAgIGVsc2UgaWYoc3BhcmFtID09IE9CSl9QT1dFUl9CVE4pCiAgICAgIHsKICAgICAgICAgaXNBY3RpdmUgPSAhaXNBY3RpdmU7CiAgICAgICAgIEdsb2JhbFZhcmlhYmxlU2V0KGd2QWN0aXZlLCBpc0FjdGl2ZSk7IC8vIEF0dWFsaXphIGdsb2JhbG1lbnRlCiAgICAgICAgIFVwZGF0ZVN0",
                "YXR1c1VJKCk7CiAgICAgICAgIE9iamVjdFNldEludGVnZXIoMCwgT0JKX1BPV0VSX0JUTiwgT0JKUFJPUF9TVEFURSwgZmFsc2UpOwogICAgICB9CiAgIH0KCiAgIC8vLS0tIEVkaXRpbmcgRW5kCiAgIGlmKGlkID09IENIQVJURVZFTlRfT0JKRUNUX0VOREVESVQpCiAgIHsKICAgICAgaWYoc3BhcmFtID09IE9CSl9MT1RfRURJVCkKICAgICAgewogICAgICAgICBkb3VibGUgbmV3TG90ID0gU3RyaW5nVG9Eb3VibGUoT2JqZWN0R2V0U3RyaW5nKDAsIE9CSl9MT1RfRURJVCwgT0JKUFJPUF9URVhUKSk7CiAgICAgICAgIGN1cnJlbnRMb3QgPSBOb3JtYWxpemVMb3QobmV3TG90KTsKICAgICAgICAgU3luY0xvdFVJKCk7CiAgICAgIH0KICAgfQoKICAgLy8tLS0g",
                "S2V5IFNob3J0Y3V0cwogICBpZihpZCA9PSBDSEFSVEVWRU5UX0tFWURPV04pCiAgIHsKICAgICAgaWYobHBhcmFtID09IEtFWV9UT0dHTEUpCiAgICAgIHsKICAgICAgICAgaXNBY3RpdmUgPSAhaXNBY3RpdmU7CiAgICAgICAgIEdsb2JhbFZhcmlhYmxlU2V0KGd2QWN0aXZlLCBpc0FjdGl2ZSk7IC8vIEF0dWFsaXphIGdsb2JhbG1lbnRlCiAgICAgICAgIFVwZGF0ZVN0YXR1c1VJKCk7CiAgICAgICAgIHJldHVybjsKICAgICAgfQoKCiAgICAgIC8vIFRyYWRpbmcgU2hvcnRjdXRzIChPbmx5IHdvcmtzIGlmIGlzQWN0aXZlIGlzIHRydWUpCgogICAgICBpZihscGFyYW0gPT0gKGxvbmcpSW5wS2V5QnV5IHx8IGxwYXJhbSA9PSAobG9uZylJbnBLZXlTZWxsIHx8",
                "IGxwYXJhbSA9PSAobG9uZylJbnBLZXlQYXJ0aWFsIHx8IAogICAgICAgICBscGFyYW0gPT0gKGxvbmcpSW5wS2V5Q2xvc2VQcm9maXRHbG9iYWwgfHwgbHBhcmFtID09IChsb25nKUlucEtleUNsb3NlTG9zc0dsb2JhbCB8fAogICAgICAgICBscGFyYW0gPT0gKGxvbmcpSW5wS2V5Q2xvc2VQcm9maXRTeW0gfHwgbHBhcmFtID09IChsb25nKUlucEtleUNsb3NlTG9zc1N5bSB8fAogICAgICAgICBscGFyYW0gPT0gKGxvbmcpSW5wS2V5QkVSaXNrR2xvYmFsIHx8IGxwYXJhbSA9PSAobG9uZylJbnBLZXlCRVJpc2tTeW0gfHwKICAgICAgICAgbHBhcmFtID09IChsb25nKUlucEtleVRyYWlsaW5nU3RvcFN5bSkKICAgICAgewogICAgICAgICBQcmludCgiVGVjbGEg",
                "ZGUgTmVnb2NpYcOnw6NvOiAiLCBscGFyYW0pOwogICAgICAgICBpZighaXNBY3RpdmUpIHJldHVybjsKCiAgICAgICAgIHN0YXRpYyB1aW50IGxhc3RBbGdvQWxlcnQgPSAwOwogICAgICAgICBpZighVGVybWluYWxJbmZvSW50ZWdlcihURVJNSU5BTF9UUkFERV9BTExPV0VEKSB8fCAhTVFMSW5mb0ludGVnZXIoTVFMX1RSQURFX0FMTE9XRUQpKQogICAgICAgICB7CiAgICAgICAgICAgIGlmKEdldFRpY2tDb3VudCgpIC0gbGFzdEFsZ29BbGVydCA+IDUwMDApCiAgICAgICAgICAgIHsKICAgICAgICAgICAgICAgQWxlcnQoIkVSUk86IEF0aXZlIG8gJ0FsZ28gVHJhZGluZycgbm8gdG9wbyBkbyBNZXRhVHJhZGVyIHBhcmEgcmVhbGl6YXIgb3BlcmHDp8O1ZXMu",
                "Iik7CiAgICAgICAgICAgICAgIGxhc3RBbGdvQWxlcnQgPSBHZXRUaWNrQ291bnQoKTsKICAgICAgICAgICAgfQogICAgICAgICAgICByZXR1cm47CiAgICAgICAgIH0KCiAgICAgICAgIGlmKGxwYXJhbSA9PSAobG9uZylJbnBLZXlCdXkpCiAgICAgICAgIHsKICAgICAgICAgICAgaWYoIWJsb2NrQnV5KQogICAgICAgICAgICB7CiAgICAgICAgICAgICAgIHRyYWRlLkJ1eShjdXJyZW50TG90LCBfU3ltYm9sKTsKICAgICAgICAgICAgICAgYmxvY2tCdXkgPSB0cnVlOwogICAgICAgICAgICB9CiAgICAgICAgIH0KICAgICAgICAgZWxzZSBpZihscGFyYW0gPT0gKGxvbmcpSW5wS2V5U2VsbCkKICAgICAgICAgewogICAgICAgICAgICBpZighYmxvY2tTZWxsKQog",
                "ICAgICAgICAgICB7CiAgICAgICAgICAgICAgIHRyYWRlLlNlbGwoY3VycmVudExvdCwgX1N5bWJvbCk7CiAgICAgICAgICAgICAgIGJsb2NrU2VsbCA9IHRydWU7CiAgICAgICAgICAgIH0KICAgICAgICAgfQogICAgICAgICBlbHNlIGlmKGxwYXJhbSA9PSAobG9uZylJbnBLZXlQYXJ0aWFsKQogICAgICAgICAgICBQZXJmb3JtUGFydGlhbENsb3NlKCk7CiAgICAgICAgIGVsc2UgaWYobHBhcmFtID09IChsb25nKUlucEtleUNsb3NlUHJvZml0R2xvYmFsKQogICAgICAgICAgICBDbG9zZVBvc2l0aW9ucyh0cnVlLCBmYWxzZSk7CiAgICAgICAgIGVsc2UgaWYobHBhcmFtID09IChsb25nKUlucEtleUNsb3NlTG9zc0dsb2JhbCkKICAgICAgICAgICAgQ2xvc2VQ",
                "b3NpdGlvbnMoZmFsc2UsIGZhbHNlKTsKICAgICAgICAgZWxzZSBpZihscGFyYW0gPT0gKGxvbmcpSW5wS2V5Q2xvc2VQcm9maXRTeW0pCiAgICAgICAgICAgIENsb3NlUG9zaXRpb25zKHRydWUsIHRydWUpOwogICAgICAgICBlbHNlIGlmKGxwYXJhbSA9PSAobG9uZylJbnBLZXlDbG9zZUxvc3NTeW0pCiAgICAgICAgICAgIENsb3NlUG9zaXRpb25zKGZhbHNlLCB0cnVlKTsKICAgICAgICAgZWxzZSBpZihscGFyYW0gPT0gKGxvbmcpSW5wS2V5QkVSaXNrR2xvYmFsKQogICAgICAgICAgICBSZWR1Y2VSaXNrKHRydWUpOyAvLyBQdXhhciBwLyAwLjAgKEFwZW5hcyBBdGl2bykKICAgICAgICAgZWxzZSBpZihscGFyYW0gPT0gKGxvbmcpSW5wS2V5QkVSaXNrU3lt",
                "KQogICAgICAgICAgICBSZWR1Y2VSaXNrKHRydWUpOyAvLyBCcmVhayBFdmVuIChBcGVuYXMgQXRpdm8pCiAgICAgICAgIGVsc2UgaWYobHBhcmFtID09IChsb25nKUlucEtleVRyYWlsaW5nU3RvcFN5bSkKICAgICAgICAgICAgQXBwbHlUcmFpbGluZ1N0b3AodHJ1ZSk7CiAgICAgIH0KICAgICAgCiAgICAgIC8vIEF0YWxob3MgZGUgQ29uZmlndXJhw6fDo28gKEZ1bmNpb25hbSBzZW1wcmUgc2UgYXRpdm8sIHNlbSBjaGVjYXIgQWxnbyBUcmFkaW5nKQogICAgICBpZihscGFyYW0gPT0gKGxvbmcpSW5wS2V5TG90SW5jIHx8IGxwYXJhbSA9PSAobG9uZylJbnBLZXlMb3REZWMpCiAgICAgIHsKICAgICAgICAgaWYoIWlzQWN0aXZlKSByZXR1cm47CiAgICAgICAg",
                "IAogICAgICAgICBpZihscGFyYW0gPT0gKGxvbmcpSW5wS2V5TG90SW5jKQogICAgICAgICAgICBjdXJyZW50TG90ID0gTm9ybWFsaXplTG90KGN1cnJlbnRMb3QgKyBHZXRFZmZlY3RpdmVMb3RTdGVwKCkpOwogICAgICAgICBlbHNlCiAgICAgICAgICAgIGN1cnJlbnRMb3QgPSBOb3JtYWxpemVMb3QoY3VycmVudExvdCAtIEdldEVmZmVjdGl2ZUxvdFN0ZXAoKSk7CiAgICAgICAgICAgIAogICAgICAgICBTeW5jTG90VUkoKTsKICAgICAgfQogICAgICAvLyBlbHNlCiAgICAgIC8vICAgIFByaW50KCJUZWNsYSBwcmVzc2lvbmFkYSAoT3V0cmEpOiAiLCBscGFyYW0pOwogICB9Cn0KCi8vKy0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0t",
                "LS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLSsKLy98IE5vcm1hbGl6ZSBMb3QgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgfAovLystLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0rCmRvdWJsZSBOb3JtYWxpemVMb3QoZG91YmxlIGxvdCkKewogICBkb3VibGUgc3RlcCA9IFN5bWJvbEluZm9Eb3VibGUoX1N5bWJvbCwgU1lNQk9MX1ZPTFVNRV9TVEVQKTsKICAgZG91YmxlIG1pbiA9IFN5bWJvbEluZm9Eb3VibGUoX1N5bWJvbCwgU1lNQk9MX1ZPTFVNRV9NSU4pOwogICBkb3VibGUgbWF4ID0gU3ltYm9sSW5mb0RvdWJsZShfU3ltYm9sLCBTWU1C",
                "T0xfVk9MVU1FX01BWCk7CiAgIAogICAvLyBVc28gZGUgTWF0aFJvdW5kIHBhcmEgY29tcGVuc2FyIGltcHJlY2lzw7VlcyBkZSBwb250byBmbHV0dWFudGUKICAgZG91YmxlIHJlcyA9IE1hdGhSb3VuZChsb3QgLyBzdGVwKSAqIHN0ZXA7CiAgIAogICByZXR1cm4gTWF0aE1heChtaW4sIE1hdGhNaW4obWF4LCByZXMpKTsKfQoKLy8gSGVscGVyIHRvIGdldCB0aGUgZWZmZWN0aXZlIGxvdCBzdGVwIGZvciBVSSBidXR0b25zCmRvdWJsZSBHZXRFZmZlY3RpdmVMb3RTdGVwKCkKewogICBkb3VibGUgc3ltYm9sU3RlcCA9IFN5bWJvbEluZm9Eb3VibGUoX1N5bWJvbCwgU1lNQk9MX1ZPTFVNRV9TVEVQKTsKICAgcmV0dXJuIE1hdGhNYXgoSW5wTG90U3RlcCwgc3lt",
                "Ym9sU3RlcCk7Cn0KCi8vKy0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLSsKLy98IFN5bmMgTG90IFVJIFRleHQgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgfAovLystLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0rCnZvaWQgU3luY0xvdFVJKCkKewogICBPYmplY3RTZXRTdHJpbmcoMCwgT0JKX0xPVF9FRElULCBPQkpQUk9QX1RFWFQsIERvdWJsZVRvU3RyaW5nKGN1cnJlbnRMb3QsIDIpKTsKICAgQ2hhcnRSZWRyYXcoKTsKfQoKLy8rLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0t",
                "LS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tKwovL3wgVXBkYXRlIFN0YXR1cyBVSSAoQUNUSVZFIC8gSU5BQ1RJVkUpICAgICAgICAgICAgICAgICAgICAgICAgICAgICB8Ci8vKy0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLSsKdm9pZCBVcGRhdGVTdGF0dXNVSSgpCnsKICAgaWYoaXNBY3RpdmUpCiAgIHsKICAgICAgT2JqZWN0U2V0U3RyaW5nKDAsIE9CSl9TVEFUVVNfTEFCRUwsIE9CSlBST1BfVEVYVCwgIkFDVElWRSIpOwogICAgICBPYmplY3RTZXRJbnRlZ2VyKDAsIE9CSl9TVEFUVVNfTEFCRUwsIE9CSlBST1BfQ09MT1IsIGNsckxpbWUpOwogICAgICAK",
                "ICAgICAgT2JqZWN0U2V0U3RyaW5nKDAsIE9CSl9QT1dFUl9CVE4sIE9CSlBST1BfVEVYVCwgIk9OIik7CiAgICAgIE9iamVjdFNldEludGVnZXIoMCwgT0JKX1BPV0VSX0JUTiwgT0JKUFJPUF9CR0NPTE9SLCBjbHJGb3Jlc3RHcmVlbik7CiAgIH0KICAgZWxzZQogICB7CiAgICAgIE9iamVjdFNldFN0cmluZygwLCBPQkpfU1RBVFVTX0xBQkVMLCBPQkpQUk9QX1RFWFQsICJJTkFDVElWRSIpOwogICAgICBPYmplY3RTZXRJbnRlZ2VyKDAsIE9CSl9TVEFUVVNfTEFCRUwsIE9CSlBST1BfQ09MT1IsIGNsclJlZCk7CiAgICAgIAogICAgICBPYmplY3RTZXRTdHJpbmcoMCwgT0JKX1BPV0VSX0JUTiwgT0JKUFJPUF9URVhULCAiT0ZGIik7CiAgICAgIE9iamVjdFNl",
                "dEludGVnZXIoMCwgT0JKX1BPV0VSX0JUTiwgT0JKUFJPUF9CR0NPTE9SLCBjbHJGaXJlQnJpY2spOwogICB9CgogICBDaGFydFJlZHJhdygpOwp9CgovLystLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0rCi8vfCBVcGRhdGUgVUkgUG9zaXRpb25zIGJhc2VkIG9uIHBhbmVsWC9wYW5lbFkgICAgICAgICAgICAgICAgICAgICAgIHwKLy8rLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tKwovLystLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0rCi8vfCBF",
                "bnN1cmUgcGFuZWwgc3RheXMgaW5zaWRlIGNoYXJ0IGJvdW5kYXJpZXMgICAgICAgICAgICAgICAgICAgICAgIHwKLy8rLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tKwp2b2lkIFZhbGlkYXRlUG9zaXRpb24oKQp7CiAgIGludCB3aW5YID0gKGludClDaGFydEdldEludGVnZXIoMCwgQ0hBUlRfV0lEVEhfSU5fUElYRUxTKTsKICAgaW50IHdpblkgPSAoaW50KUNoYXJ0R2V0SW50ZWdlcigwLCBDSEFSVF9IRUlHSFRfSU5fUElYRUxTKTsKICAgaWYocGFuZWxYIDwgMCkgcGFuZWxYID0gMDsKICAgaWYocGFuZWxZIDwgMCkgcGFuZWxZID0gMDsKICAgaWYocGFuZWxYID4gd2luWCAtIDE4MCkg",
                "cGFuZWxYID0gd2luWCAtIDE4MDsKICAgaWYocGFuZWxZID4gd2luWSAtIDg1KSBwYW5lbFkgPSB3aW5ZIC0gODU7Cn0KCi8vKy0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLSsKLy98IFVwZGF0ZSBVSSBQb3NpdGlvbnMgYmFzZWQgb24gcGFuZWxYL3BhbmVsWSAgICAgICAgICAgICAgICAgICAgICAgfAovLystLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0rCnZvaWQgVXBkYXRlVUlQb3NpdGlvbigpCnsKICAgVmFsaWRhdGVQb3NpdGlvbigpOyAvLyBFbnN1cmUgaXQncyBpbnNpZGUgdGhlIHNjcmVlbgogICBPYmplY3RT",
                "ZXRJbnRlZ2VyKDAsIE9CSl9CRywgT0JKUFJPUF9YRElTVEFOQ0UsIHBhbmVsWCk7CiAgIE9iamVjdFNldEludGVnZXIoMCwgT0JKX0JHLCBPQkpQUk9QX1lESVNUQU5DRSwgcGFuZWxZKTsKICAgCiAgIC8vIExpbmhhIFN1cGVyaW9yIChBbGluaGFtZW50byBWZXJ0aWNhbCBlbSB5PTEyKQogICBPYmplY3RTZXRJbnRlZ2VyKDAsIE9CSl9QT1dFUl9CVE4sIE9CSlBST1BfWERJU1RBTkNFLCBwYW5lbFggKyAxMCk7CiAgIE9iamVjdFNldEludGVnZXIoMCwgT0JKX1BPV0VSX0JUTiwgT0JKUFJPUF9ZRElTVEFOQ0UsIHBhbmVsWSArIDEyKTsKICAgCiAgIE9iamVjdFNldEludGVnZXIoMCwgT0JKX1NUQVRVU19MQUJFTCwgT0JKUFJPUF9YRElTVEFOQ0UsIHBhbmVs",
                "WCArIDU4KTsKICAgT2JqZWN0U2V0SW50ZWdlcigwLCBPQkpfU1RBVFVTX0xBQkVMLCBPQkpQUk9QX1lESVNUQU5DRSwgcGFuZWxZICsgMTIpOyAvLyBTdWJpZG8gcGFyYSArMTIKICAgCiAgIE9iamVjdFNldEludGVnZXIoMCwgT0JKX1NIT1JUQ1VULCBPQkpQUk9QX1hESVNUQU5DRSwgcGFuZWxYICsgMTUyKTsgLy8gTWFpcyBwYXJhIGEgZGlyZWl0YQogICBPYmplY3RTZXRJbnRlZ2VyKDAsIE9CSl9TSE9SVENVVCwgT0JKUFJPUF9ZRElTVEFOQ0UsIHBhbmVsWSArIDEyKTsgLy8gU3ViaWRvIHBhcmEgbyB0b3BvCgoKICAgCiAgIC8vIExpbmhhIEluZmVyaW9yIChDb250cm9sZXMgZGUgTG90ZSBlbSB5PTQ4KQogICBPYmplY3RTZXRJbnRlZ2VyKDAsIE9CSl9M",
                "T1RfREVDLCBPQkpQUk9QX1hESVNUQU5DRSwgcGFuZWxYICsgMTApOwogICBPYmplY3RTZXRJbnRlZ2VyKDAsIE9CSl9MT1RfREVDLCBPQkpQUk9QX1lESVNUQU5DRSwgcGFuZWxZICsgNDgpOwogICAKICAgT2JqZWN0U2V0SW50ZWdlcigwLCBPQkpfTE9UX0VESVQsIE9CSlBST1BfWERJU1RBTkNFLCBwYW5lbFggKyA0NSk7CiAgIE9iamVjdFNldEludGVnZXIoMCwgT0JKX0xPVF9FRElULCBPQkpQUk9QX1lESVNUQU5DRSwgcGFuZWxZICsgNDgpOwogICAKICAgT2JqZWN0U2V0SW50ZWdlcigwLCBPQkpfTE9UX0lOQywgT0JKUFJPUF9YRElTVEFOQ0UsIHBhbmVsWCArIDEyMCk7CiAgIE9iamVjdFNldEludGVnZXIoMCwgT0JKX0xPVF9JTkMsIE9CSlBST1BfWURJ",
                "U1RBTkNFLCBwYW5lbFkgKyA0OCk7CiAgIAogICBDaGFydFJlZHJhdygpOwp9CgovLystLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0rCi8vfCBDcmVhdGUgVUkgb2JqZWN0cyAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgIHwKLy8rLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tKwp2b2lkIENyZWF0ZUxvdFVJKCkKewogICAvLyBUZW50YXIgcmVjdXBlcmFyIGEgcG9zacOnw6NvIGRvIHBhaW5lbCBzZSBlbGUgasOhIGV4aXN0aXIgKGV4OiBjYXJyZWdhZG8gcGVsbyB0ZW1wbGF0ZSkK",
                "ICAgaWYoT2JqZWN0RmluZCgwLCBPQkpfQkcpID49IDApCiAgIHsKICAgICAgaW50IHNhdmVkWCA9IChpbnQpT2JqZWN0R2V0SW50ZWdlcigwLCBPQkpfQkcsIE9CSlBST1BfWERJU1RBTkNFKTsKICAgICAgaW50IHNhdmVkWSA9IChpbnQpT2JqZWN0R2V0SW50ZWdlcigwLCBPQkpfQkcsIE9CSlBST1BfWURJU1RBTkNFKTsKICAgICAgaWYoc2F2ZWRYID4gMCAmJiBzYXZlZFkgPiAwKQogICAgICB7CiAgICAgICAgIHBhbmVsWCA9IHNhdmVkWDsKICAgICAgICAgcGFuZWxZID0gc2F2ZWRZOwogICAgICB9CiAgIH0KCiAgIC8vIFJlbW92ZW1vcyBvYmpldG9zIHNlIGrDoSBleGlzdGlyZW0gKGV4OiBjYXJyZWdhZG9zIGFjaWRlbnRhbG1lbnRlIHZpYSB0ZW1wbGF0",
                "ZSkKICAgT2JqZWN0RGVsZXRlKDAsIE9CSl9CRyk7CiAgIE9iamVjdERlbGV0ZSgwLCBPQkpfTE9UX0VESVQpOwogICBPYmplY3REZWxldGUoMCwgT0JKX1NUQVRVU19MQUJFTCk7CiAgIE9iamVjdERlbGV0ZSgwLCBPQkpfTE9UX0lOQyk7CiAgIE9iamVjdERlbGV0ZSgwLCBPQkpfTE9UX0RFQyk7CiAgIE9iamVjdERlbGV0ZSgwLCBPQkpfUE9XRVJfQlROKTsKICAgT2JqZWN0RGVsZXRlKDAsIE9CSl9TSE9SVENVVCk7CgogICAvLyBGdW5kbyAoQmFja2dyb3VuZCkKICAgT2JqZWN0Q3JlYXRlKDAsIE9CSl9CRywgT0JKX1JFQ1RBTkdMRV9MQUJFTCwgMCwgMCwgMCk7CiAgIE9iamVjdFNldEludGVnZXIoMCwgT0JKX0JHLCBPQkpQUk9QX1hTSVpFLCAxODApOwog",
                "ICBPYmplY3RTZXRJbnRlZ2VyKDAsIE9CSl9CRywgT0JKUFJPUF9ZU0laRSwgODUpOwogICBPYmplY3RTZXRJbnRlZ2VyKDAsIE9CSl9CRywgT0JKUFJPUF9CR0NPTE9SLCBDJzIwLDIwLDIwJyk7CiAgIE9iamVjdFNldEludGVnZXIoMCwgT0JKX0JHLCBPQkpQUk9QX0JPUkRFUl9UWVBFLCBCT1JERVJfRkxBVCk7CiAgIE9iamVjdFNldEludGVnZXIoMCwgT0JKX0JHLCBPQkpQUk9QX0NPTE9SLCBDJzYwLDYwLDYwJyk7CiAgIE9iamVjdFNldEludGVnZXIoMCwgT0JKX0JHLCBPQkpQUk9QX1pPUkRFUiwgMCk7CiAgIE9iamVjdFNldEludGVnZXIoMCwgT0JKX0JHLCBPQkpQUk9QX0JBQ0ssIGZhbHNlKTsKICAgT2JqZWN0U2V0SW50ZWdlcigwLCBPQkpfQkcsIE9C",
                "SlBST1BfSElEREVOLCBmYWxzZSk7IC8vIFBlcm1pdGUgZ3JhdmFyIG5vIFRlbXBsYXRlCgogICAvLyBSw7N0dWxvIGRlIFN0YXR1cwogICBPYmplY3RDcmVhdGUoMCwgT0JKX1NUQVRVU19MQUJFTCwgT0JKX0xBQkVMLCAwLCAwLCAwKTsKICAgT2JqZWN0U2V0SW50ZWdlcigwLCBPQkpfU1RBVFVTX0xBQkVMLCBPQkpQUk9QX0ZPTlRTSVpFLCAxMSk7CiAgIE9iamVjdFNldFN0cmluZygwLCBPQkpfU1RBVFVTX0xBQkVMLCBPQkpQUk9QX0ZPTlQsICJBcmlhbCBCb2xkIik7CiAgIE9iamVjdFNldEludGVnZXIoMCwgT0JKX1NUQVRVU19MQUJFTCwgT0JKUFJPUF9TRUxFQ1RBQkxFLCBmYWxzZSk7CiAgIE9iamVjdFNldEludGVnZXIoMCwgT0JKX1NUQVRVU19MQUJF",
                "TCwgT0JKUFJPUF9aT1JERVIsIDEpOwogICBPYmplY3RTZXRJbnRlZ2VyKDAsIE9CSl9TVEFUVVNfTEFCRUwsIE9CSlBST1BfQkFDSywgZmFsc2UpOwogICBPYmplY3RTZXRJbnRlZ2VyKDAsIE9CSl9TVEFUVVNfTEFCRUwsIE9CSlBST1BfSElEREVOLCBmYWxzZSk7CgogICAvLyBCb3TDo28gZGUgQWp1c3RlIFstXQogICBPYmplY3RDcmVhdGUoMCwgT0JKX0xPVF9ERUMsIE9CSl9CVVRUT04sIDAsIDAsIDApOwogICBPYmplY3RTZXRJbnRlZ2VyKDAsIE9CSl9MT1RfREVDLCBPQkpQUk9QX1hTSVpFLCAzMCk7CiAgIE9iamVjdFNldEludGVnZXIoMCwgT0JKX0xPVF9ERUMsIE9CSlBST1BfWVNJWkUsIDI1KTsKICAgT2JqZWN0U2V0U3RyaW5nKDAsIE9CSl9MT1Rf",
                "REVDLCBPQkpQUk9QX1RFWFQsICItIik7CiAgIE9iamVjdFNldEludGVnZXIoMCwgT0JKX0xPVF9ERUMsIE9CSlBST1BfQkdDT0xPUiwgY2xyRmlyZUJyaWNrKTsKICAgT2JqZWN0U2V0SW50ZWdlcigwLCBPQkpfTE9UX0RFQywgT0JKUFJPUF9GT05UU0laRSwgMTIpOwogICBPYmplY3RTZXRJbnRlZ2VyKDAsIE9CSl9MT1RfREVDLCBPQkpQUk9QX1pPUkRFUiwgMSk7CiAgIE9iamVjdFNldEludGVnZXIoMCwgT0JKX0xPVF9ERUMsIE9CSlBST1BfQkFDSywgZmFsc2UpOwogICBPYmplY3RTZXRJbnRlZ2VyKDAsIE9CSl9MT1RfREVDLCBPQkpQUk9QX0hJRERFTiwgZmFsc2UpOwoKICAgLy8gQ2FpeGEgZGUgRWRpw6fDo28gZGUgTG90ZQogICBPYmplY3RDcmVhdGUo",
                "MCwgT0JKX0xPVF9FRElULCBPQkpfRURJVCwgMCwgMCwgMCk7CiAgIE9iamVjdFNldEludGVnZXIoMCwgT0JKX0xPVF9FRElULCBPQkpQUk9QX1hTSVpFLCA3MCk7CiAgIE9iamVjdFNldEludGVnZXIoMCwgT0JKX0xPVF9FRElULCBPQkpQUk9QX1lTSVpFLCAyNSk7CiAgIE9iamVjdFNldFN0cmluZygwLCBPQkpfTE9UX0VESVQsIE9CSlBST1BfVEVYVCwgRG91YmxlVG9TdHJpbmcoY3VycmVudExvdCwgMikpOwogICBPYmplY3RTZXRJbnRlZ2VyKDAsIE9CSl9MT1RfRURJVCwgT0JKUFJPUF9BTElHTiwgQUxJR05fQ0VOVEVSKTsKICAgT2JqZWN0U2V0SW50ZWdlcigwLCBPQkpfTE9UX0VESVQsIE9CSlBST1BfRk9OVFNJWkUsIDEyKTsKICAgT2JqZWN0U2V0SW50",
                "ZWdlcigwLCBPQkpfTE9UX0VESVQsIE9CSlBST1BfQ09MT1IsIGNscldoaXRlKTsKICAgT2JqZWN0U2V0SW50ZWdlcigwLCBPQkpfTE9UX0VESVQsIE9CSlBST1BfQkdDT0xPUiwgY2xyQmxhY2spOwogICBPYmplY3RTZXRJbnRlZ2VyKDAsIE9CSl9MT1RfRURJVCwgT0JKUFJPUF9aT1JERVIsIDEpOwogICBPYmplY3RTZXRJbnRlZ2VyKDAsIE9CSl9MT1RfRURJVCwgT0JKUFJPUF9CQUNLLCBmYWxzZSk7CiAgIE9iamVjdFNldEludGVnZXIoMCwgT0JKX0xPVF9FRElULCBPQkpQUk9QX0hJRERFTiwgZmFsc2UpOwoKICAgLy8gQm90w6NvIGRlIEFqdXN0ZSBbK10KICAgT2JqZWN0Q3JlYXRlKDAsIE9CSl9MT1RfSU5DLCBPQkpfQlVUVE9OLCAwLCAwLCAwKTsKICAg",
                "T2JqZWN0U2V0SW50ZWdlcigwLCBPQkpfTE9UX0lOQywgT0JKUFJPUF9YU0laRSwgMzApOwogICBPYmplY3RTZXRJbnRlZ2VyKDAsIE9CSl9MT1RfSU5DLCBPQkpQUk9QX1lTSVpFLCAyNSk7CiAgIE9iamVjdFNldFN0cmluZygwLCBPQkpfTE9UX0lOQywgT0JKUFJPUF9URVhULCAiKyIpOwogICBPYmplY3RTZXRJbnRlZ2VyKDAsIE9CSl9MT1RfSU5DLCBPQkpQUk9QX0JHQ09MT1IsIGNsckZvcmVzdEdyZWVuKTsKICAgT2JqZWN0U2V0SW50ZWdlcigwLCBPQkpfTE9UX0lOQywgT0JKUFJPUF9GT05UU0laRSwgMTIpOwogICBPYmplY3RTZXRJbnRlZ2VyKDAsIE9CSl9MT1RfSU5DLCBPQkpQUk9QX1pPUkRFUiwgMSk7CiAgIE9iamVjdFNldEludGVnZXIoMCwgT0JK",
                "X0xPVF9JTkMsIE9CSlBST1BfQkFDSywgZmFsc2UpOwogICBPYmplY3RTZXRJbnRlZ2VyKDAsIE9CSl9MT1RfSU5DLCBPQkpQUk9QX0hJRERFTiwgZmFsc2UpOwogICAKICAgLy8gQm90w6NvIFBvd2VyIFtPTi9PRkZdCiAgIE9iamVjdENyZWF0ZSgwLCBPQkpfUE9XRVJfQlROLCBPQkpfQlVUVE9OLCAwLCAwLCAwKTsKICAgT2JqZWN0U2V0SW50ZWdlcigwLCBPQkpfUE9XRVJfQlROLCBPQkpQUk9QX1hTSVpFLCA0Mik7CiAgIE9iamVjdFNldEludGVnZXIoMCwgT0JKX1BPV0VSX0JUTiwgT0JKUFJPUF9ZU0laRSwgMjIpOwogICBPYmplY3RTZXRJbnRlZ2VyKDAsIE9CSl9QT1dFUl9CVE4sIE9CSlBST1BfRk9OVFNJWkUsIDkpOwogICBPYmplY3RTZXRTdHJpbmco",
                "MCwgT0JKX1BPV0VSX0JUTiwgT0JKUFJPUF9GT05ULCAiQXJpYWwiKTsKICAgT2JqZWN0U2V0SW50ZWdlcigwLCBPQkpfUE9XRVJfQlROLCBPQkpQUk9QX1NFTEVDVEFCTEUsIGZhbHNlKTsKICAgT2JqZWN0U2V0SW50ZWdlcigwLCBPQkpfUE9XRVJfQlROLCBPQkpQUk9QX1pPUkRFUiwgMSk7CiAgIE9iamVjdFNldEludGVnZXIoMCwgT0JKX1BPV0VSX0JUTiwgT0JKUFJPUF9CQUNLLCBmYWxzZSk7CiAgIE9iamVjdFNldEludGVnZXIoMCwgT0JKX1BPV0VSX0JUTiwgT0JKUFJPUF9ISURERU4sIGZhbHNlKTsKICAgCiAgIC8vIEF0YWxobyBbU2hvcnRjdXQgTGFiZWxdCiAgIE9iamVjdENyZWF0ZSgwLCBPQkpfU0hPUlRDVVQsIE9CSl9MQUJFTCwgMCwgMCwgMCk7",
                "CiAgIE9iamVjdFNldFN0cmluZygwLCBPQkpfU0hPUlRDVVQsIE9CSlBST1BfVEVYVCwgIltGN10iKTsKICAgT2JqZWN0U2V0SW50ZWdlcigwLCBPQkpfU0hPUlRDVVQsIE9CSlBST1BfQ09MT1IsIEMnMTAwLDEwMCwxMDAnKTsKICAgT2JqZWN0U2V0SW50ZWdlcigwLCBPQkpfU0hPUlRDVVQsIE9CSlBST1BfRk9OVFNJWkUsIDgpOwogICBPYmplY3RTZXRJbnRlZ2VyKDAsIE9CSl9TSE9SVENVVCwgT0JKUFJPUF9TRUxFQ1RBQkxFLCBmYWxzZSk7CiAgIE9iamVjdFNldEludGVnZXIoMCwgT0JKX1NIT1JUQ1VULCBPQkpQUk9QX1pPUkRFUiwgMSk7CiAgIE9iamVjdFNldEludGVnZXIoMCwgT0JKX1NIT1JUQ1VULCBPQkpQUk9QX0JBQ0ssIGZhbHNlKTsKICAgT2Jq",
                "ZWN0U2V0SW50ZWdlcigwLCBPQkpfU0hPUlRDVVQsIE9CSlBST1BfSElEREVOLCBmYWxzZSk7CiAgIAogICAvLyBJbmljaWFsaXphciBwb3Npw6fDtWVzIGUgZXN0YWRvIHZpc3VhbAogICBVcGRhdGVVSVBvc2l0aW9uKCk7CiAgIFVwZGF0ZVN0YXR1c1VJKCk7Cn0KCgovLystLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0rCi8vfCBQZXJmb3JtIDUwJSBwYXJ0aWFsIGNsb3NlICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgIHwKLy8rLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tKwp2b2lkIFBlcmZv",
                "cm1QYXJ0aWFsQ2xvc2UoKQp7CiAgIGZvcihpbnQgaSA9IFBvc2l0aW9uc1RvdGFsKCkgLSAxOyBpID49IDA7IGktLSkKICAgewogICAgICB1bG9uZyB0aWNrZXQgPSBQb3NpdGlvbkdldFRpY2tldChpKTsKICAgICAgaWYoUG9zaXRpb25TZWxlY3RCeVRpY2tldCh0aWNrZXQpICYmIFBvc2l0aW9uR2V0U3RyaW5nKFBPU0lUSU9OX1NZTUJPTCkgPT0gX1N5bWJvbCkKICAgICAgewogICAgICAgICBkb3VibGUgdm9sID0gUG9zaXRpb25HZXREb3VibGUoUE9TSVRJT05fVk9MVU1FKTsKICAgICAgICAgZG91YmxlIHN0ZXAgPSBTeW1ib2xJbmZvRG91YmxlKF9TeW1ib2wsIFNZTUJPTF9WT0xVTUVfU1RFUCk7CiAgICAgICAgIGRvdWJsZSBwYXJ0aWFsID0gTWF0aEZs",
                "b29yKCh2b2wgKiAwLjUpIC8gc3RlcCkgKiBzdGVwOwogICAgICAgICBpZihwYXJ0aWFsID49IFN5bWJvbEluZm9Eb3VibGUoX1N5bWJvbCwgU1lNQk9MX1ZPTFVNRV9NSU4pKQogICAgICAgICAgICB0cmFkZS5Qb3NpdGlvbkNsb3NlUGFydGlhbCh0aWNrZXQsIHBhcnRpYWwpOwogICAgICB9CiAgIH0KfQoKLy8rLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tKwovL3wgVW5pZmllZCBwb3NpdGlvbiBjbG9zZXIgd2l0aCBmaWx0ZXJzICAgICAgICAgICAgICAgICAgICAgICAgICAgICB8Ci8vKy0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0t",
                "LS0tLS0tLS0tLSsKdm9pZCBDbG9zZVBvc2l0aW9ucyhib29sIG9ubHlQcm9maXRhYmxlLCBib29sIG9ubHlDdXJyZW50U3ltYm9sKQp7CiAgIHN0cmluZyB0eXBlU3RyID0gb25seVByb2ZpdGFibGUgPyAibHVjcmF0aXZhcyIgOiAiZW0gcHJlanXDrXpvIjsKICAgc3RyaW5nIHNjb3BlU3RyID0gb25seUN1cnJlbnRTeW1ib2wgPyAoImRvIGF0aXZvICIgKyBfU3ltYm9sKSA6ICJkZSB0b2RvcyBvcyBhdGl2b3MiOwogICAKICAgUHJpbnQoIkluaWNpYW5kbyBmZWNoYW1lbnRvIGRlIHBvc2nDp8O1ZXMgIiwgdHlwZVN0ciwgIiAiLCBzY29wZVN0ciwgIi4uLiIpOwogICAKICAgaW50IGNsb3NlZCA9IDA7CiAgIGZvcihpbnQgaSA9IFBvc2l0aW9uc1RvdGFsKCkg",
                "LSAxOyBpID49IDA7IGktLSkKICAgewogICAgICB1bG9uZyB0aWNrZXQgPSBQb3NpdGlvbkdldFRpY2tldChpKTsKICAgICAgaWYoUG9zaXRpb25TZWxlY3RCeVRpY2tldCh0aWNrZXQpKQogICAgICB7CiAgICAgICAgIC8vIEZpbHRybyBwb3IgU8OtbWJvbG8KICAgICAgICAgaWYob25seUN1cnJlbnRTeW1ib2wgJiYgUG9zaXRpb25HZXRTdHJpbmcoUE9TSVRJT05fU1lNQk9MKSAhPSBfU3ltYm9sKQogICAgICAgICAgICBjb250aW51ZTsKICAgICAgICAgICAgCiAgICAgICAgIC8vIEZpbHRybyBwb3IgTHVjcm8vUHJlanXDrXpvCiAgICAgICAgIGRvdWJsZSBwcm9maXQgPSBQb3NpdGlvbkdldERvdWJsZShQT1NJVElPTl9QUk9GSVQpOwogICAgICAgICBpZihv",
                "bmx5UHJvZml0YWJsZSAmJiBwcm9maXQgPD0gMCkgY29udGludWU7CiAgICAgICAgIGlmKCFvbmx5UHJvZml0YWJsZSAmJiBwcm9maXQgPj0gMCkgY29udGludWU7CiAgICAgICAgIAogICAgICAgICBpZih0cmFkZS5Qb3NpdGlvbkNsb3NlKHRpY2tldCkpCiAgICAgICAgICAgIGNsb3NlZCsrOwogICAgICB9CiAgIH0KICAgUHJpbnQoIkZlY2hhbWVudG8gY29uY2x1w61kby4gVG90YWwgZGUgcG9zacOnw7VlcyBlbmNlcnJhZGFzOiAiLCBjbG9zZWQpOwp9CgovLystLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0rCi8vfCBSZWR1Y2UgUmlzayAoQnJlYWstRXZlbiBVbmlmaWNhZG8pICAgICAg",
                "ICAgICAgICAgICAgICAgICAgICAgICAgIHwKLy8rLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tKwp2b2lkIFJlZHVjZVJpc2soYm9vbCBvbmx5Q3VycmVudFN5bWJvbCkKewogICBQcmludCgiSW5pY2lhbmRvIHJlZHXDp8OjbyBkZSByaXNjbyBlbSBjYXNjYXRhLi4uIik7CiAgIGludCBhZGp1c3RlZCA9IDA7CiAgIAogICBpbnQgdG90YWwgPSBQb3NpdGlvbnNUb3RhbCgpOwogICBpZih0b3RhbCA9PSAwKSByZXR1cm47CiAgIAogICAvLyAtLS0gUEFTU08gMTogRW5jb250cmFyIG8gTWVsaG9yIEJyZWFrLUV2ZW4gTWVzdHJlIChBbmNob3IgU0wpIC0tLQogICAvLyBQYXJhIENPTVBSQTog",
                "TyBhbHZvIGRlIEJyZWFrLUV2ZW4gbWFpcyBBTFRPIGVudHJlIGFzIG9yZGVucyBlbGVnw612ZWlzLgogICAvLyBQYXJhIFZFTkRBOiBPIGFsdm8gZGUgQnJlYWstRXZlbiBtYWlzIEJBSVhPIGVudHJlIGFzIG9yZGVucyBlbGVnw612ZWlzLgogICAKICAgZG91YmxlIGJlc3RCdXlUYXJnZXRTTCA9IDAuMDsKICAgZG91YmxlIGJlc3RTZWxsVGFyZ2V0U0wgPSA5OTk5OTk5LjA7CiAgIGJvb2wgZm91bmRCdXlBbmNob3IgPSBmYWxzZTsKICAgYm9vbCBmb3VuZFNlbGxBbmNob3IgPSBmYWxzZTsKICAgCiAgIGZvcihpbnQgaSA9IDA7IGkgPCB0b3RhbDsgaSsrKQogICB7CiAgICAgIHVsb25nIHRpY2tldCA9IFBvc2l0aW9uR2V0VGlja2V0KGkpOwogICAgICBpZigh",
                "UG9zaXRpb25TZWxlY3RCeVRpY2tldCh0aWNrZXQpKSBjb250aW51ZTsKICAgICAgCiAgICAgIHN0cmluZyBzeW0gPSBQb3NpdGlvbkdldFN0cmluZyhQT1NJVElPTl9TWU1CT0wpOwogICAgICBpZihvbmx5Q3VycmVudFN5bWJvbCAmJiBzeW0gIT0gX1N5bWJvbCkgY29udGludWU7CiAgICAgIAogICAgICBsb25nIHR5cGUgPSBQb3NpdGlvbkdldEludGVnZXIoUE9TSVRJT05fVFlQRSk7CiAgICAgIAogICAgICBkb3VibGUgcG9pbnRzID0gU3ltYm9sSW5mb0RvdWJsZShzeW0sIFNZTUJPTF9QT0lOVCk7CiAgICAgIC8vIFJlbW92ZW1vcyBhIG11bHRpcGxpY2HDp8OjbyBwb3IgMTAgKGRpZ2l0cyAzIG91IDUpIHBhcmEgcmVzcGVpdGFyIG9zIHBvbnRvcyBicnV0",
                "b3MgZG8gYnJva2VyLAogICAgICAvLyBwb2lzIG8gdXN1w6FyaW8gZGlnaXRhIGV4YXRhbWVudGUgb3MgcG9udG9zIGxpdGVyYWlzIHF1ZSBxdWVyIG5hIGJvbGV0YSAoZXg6IDEwIHBhcmEgR29sZCwgMTAwIHBhcmEgRm9yZXgpCiAgICAgIAogICAgICBkb3VibGUgYmlkID0gU3ltYm9sSW5mb0RvdWJsZShzeW0sIFNZTUJPTF9CSUQpOwogICAgICBkb3VibGUgYXNrID0gU3ltYm9sSW5mb0RvdWJsZShzeW0sIFNZTUJPTF9BU0spOwogICAgICBkb3VibGUgc3RvcExldmVsID0gU3ltYm9sSW5mb0ludGVnZXIoc3ltLCBTWU1CT0xfVFJBREVfU1RPUFNfTEVWRUwpICogcG9pbnRzOwogICAgICBkb3VibGUgb3AgPSBQb3NpdGlvbkdldERvdWJsZShQT1NJVElPTl9Q",
                "UklDRV9PUEVOKTsKICAgICAgCiAgICAgIGlmKHR5cGUgPT0gUE9TSVRJT05fVFlQRV9CVVkpCiAgICAgIHsKICAgICAgICAgZG91YmxlIG15VGFyZ2V0ID0gb3AgKyBJbnBCRVBvaW50cyAqIHBvaW50czsKICAgICAgICAgLy8gU2UgbyBwcmXDp28gc3ViaXUgbyBzdWZpY2llbnRlIHBhcmEgbyBtZXUgYWx2byBmaWNhciBsZWdhbG1lbnRlIGFiYWl4byBkbyBCaWQgYXR1YWwKICAgICAgICAgaWYobXlUYXJnZXQgPD0gYmlkIC0gc3RvcExldmVsKQogICAgICAgICB7CiAgICAgICAgICAgIGlmKCFmb3VuZEJ1eUFuY2hvciB8fCBteVRhcmdldCA+IGJlc3RCdXlUYXJnZXRTTCkKICAgICAgICAgICAgewogICAgICAgICAgICAgICBiZXN0QnV5VGFyZ2V0U0wgPSBt",
                "eVRhcmdldDsKICAgICAgICAgICAgICAgZm91bmRCdXlBbmNob3IgPSB0cnVlOwogICAgICAgICAgICB9CiAgICAgICAgIH0KICAgICAgfQogICAgICBlbHNlIGlmKHR5cGUgPT0gUE9TSVRJT05fVFlQRV9TRUxMKQogICAgICB7CiAgICAgICAgIGRvdWJsZSBteVRhcmdldCA9IG9wIC0gSW5wQkVQb2ludHMgKiBwb2ludHM7CiAgICAgICAgIC8vIFNlIG8gcHJlw6dvIGNhaXUgbyBzdWZpY2llbnRlIHBhcmEgbyBtZXUgYWx2byBmaWNhciBsZWdhbG1lbnRlIGFjaW1hIGRvIEFzayBhdHVhbAogICAgICAgICBpZihteVRhcmdldCA+PSBhc2sgKyBzdG9wTGV2ZWwpCiAgICAgICAgIHsKICAgICAgICAgICAgaWYoIWZvdW5kU2VsbEFuY2hvciB8fCBteVRhcmdldCA8",
                "IGJlc3RTZWxsVGFyZ2V0U0wpCiAgICAgICAgICAgIHsKICAgICAgICAgICAgICAgYmVzdFNlbGxUYXJnZXRTTCA9IG15VGFyZ2V0OwogICAgICAgICAgICAgICBmb3VuZFNlbGxBbmNob3IgPSB0cnVlOwogICAgICAgICAgICB9CiAgICAgICAgIH0KICAgICAgfQogICB9CiAgIAogICAvLyAtLS0gUEFTU08gMjogQXBsaWNhciBvIEJyZWFrLUV2ZW4gTWVzdHJlIChDYXNjYXRhKSAtLS0KICAgLy8gUHV4YSBvIFN0b3AgTG9zcyBkZSB0b2RhcyBhcyBvcmRlbnMgKGRhIG1lc21hIGRpcmXDp8OjbykgcGFyYSBvIG7DrXZlbCBkYSDDom5jb3JhLAogICAvLyBkZXNkZSBxdWUgaXNzbyBzZWphIHVtYSAicHJvdGXDp8OjbyIgcmVhbCAobnVuY2EgYXVtZW50YXIgbyBy",
                "aXNjbykuCiAgIAogICBmb3IoaW50IGkgPSAwOyBpIDwgdG90YWw7IGkrKykKICAgewogICAgICB1bG9uZyB0aWNrZXQgPSBQb3NpdGlvbkdldFRpY2tldChpKTsKICAgICAgaWYoIVBvc2l0aW9uU2VsZWN0QnlUaWNrZXQodGlja2V0KSkgY29udGludWU7CiAgICAgIAogICAgICBzdHJpbmcgc3ltID0gUG9zaXRpb25HZXRTdHJpbmcoUE9TSVRJT05fU1lNQk9MKTsKICAgICAgaWYob25seUN1cnJlbnRTeW1ib2wgJiYgc3ltICE9IF9TeW1ib2wpIGNvbnRpbnVlOwogICAgICAKICAgICAgbG9uZyB0eXBlID0gUG9zaXRpb25HZXRJbnRlZ2VyKFBPU0lUSU9OX1RZUEUpOwogICAgICBkb3VibGUgb3AgPSBQb3NpdGlvbkdldERvdWJsZShQT1NJVElPTl9QUklDRV9P",
                "UEVOKTsKICAgICAgZG91YmxlIGN1cnJlbnRTTCA9IFBvc2l0aW9uR2V0RG91YmxlKFBPU0lUSU9OX1NMKTsKICAgICAgZG91YmxlIGN1cnJlbnRUUCA9IFBvc2l0aW9uR2V0RG91YmxlKFBPU0lUSU9OX1RQKTsKICAgICAgCiAgICAgIGRvdWJsZSB0aWNrU2l6ZSA9IFN5bWJvbEluZm9Eb3VibGUoc3ltLCBTWU1CT0xfVFJBREVfVElDS19TSVpFKTsKICAgICAgaWYodGlja1NpemUgPD0gMCkgdGlja1NpemUgPSBTeW1ib2xJbmZvRG91YmxlKHN5bSwgU1lNQk9MX1BPSU5UKTsKICAgICAgCiAgICAgIGJvb2wgc2hvdWxkTW9kaWZ5ID0gZmFsc2U7CiAgICAgIGRvdWJsZSBuZXdTTCA9IDAuMDsKICAgICAgCiAgICAgIGlmKHR5cGUgPT0gUE9TSVRJT05fVFlQRV9C",
                "VVkgJiYgZm91bmRCdXlBbmNob3IpCiAgICAgIHsKICAgICAgICAgLy8gUGFyYSBjb21wcmFzLCBzw7MgYXBsaWNhbW9zIGEgY2FzY2F0YSBzZSBvIFByZcOnbyBkZSBFbnRyYWRhIGZvciBNRUxIT1Igb3UgSUdVQUwgw6Agw6JuY29yYSAKICAgICAgICAgLy8gT3Ugc2VqYSwgc2UgbyBUYXJnZXRTTCBmb3IgbWFpb3IgcXVlIG8gcHJlw6dvIGRlIGVudHJhZGEgKEJyZWFrLUV2ZW4gdmVyZGFkZWlybykKICAgICAgICAgaWYoYmVzdEJ1eVRhcmdldFNMID49IG9wKQogICAgICAgICB7CiAgICAgICAgICAgIC8vIEUgc8OzIG1vdmVtb3Mgc2UgbyBTTCBhdHVhbCBlc3RpdmVyIHplcmFkbyBvdSBmb3IgUElPUiBkbyBxdWUgbyBUYXJnZXRTTCBtZXN0cmUKICAgICAg",
                "ICAgICAgaWYoY3VycmVudFNMID09IDAgfHwgYmVzdEJ1eVRhcmdldFNMID4gY3VycmVudFNMKQogICAgICAgICAgICB7CiAgICAgICAgICAgICAgIG5ld1NMID0gTWF0aFJvdW5kKGJlc3RCdXlUYXJnZXRTTCAvIHRpY2tTaXplKSAqIHRpY2tTaXplOwogICAgICAgICAgICAgICBzaG91bGRNb2RpZnkgPSB0cnVlOwogICAgICAgICAgICB9CiAgICAgICAgIH0KICAgICAgfQogICAgICBlbHNlIGlmKHR5cGUgPT0gUE9TSVRJT05fVFlQRV9TRUxMICYmIGZvdW5kU2VsbEFuY2hvcikKICAgICAgewogICAgICAgICAvLyBQYXJhIHZlbmRhcywgc8OzIGFwbGljYW1vcyBhIGNhc2NhdGEgc2UgbyBUYXJnZXRTTCBtZXN0cmUgZm9yIE1FTk9SIG91IElHVUFMIGFvIHBy",
                "ZcOnbyBkZSBlbnRyYWRhCiAgICAgICAgIGlmKGJlc3RTZWxsVGFyZ2V0U0wgPD0gb3ApCiAgICAgICAgIHsKICAgICAgICAgICAgLy8gRSBzw7MgbW92ZW1vcyBzZSBvIFNMIGF0dWFsIGZvciB6ZXJhZG8gb3UgZm9yIFBJT1IgZG8gcXVlIG8gVGFyZ2V0U0wgbWVzdHJlCiAgICAgICAgICAgIGlmKGN1cnJlbnRTTCA9PSAwIHx8IGJlc3RTZWxsVGFyZ2V0U0wgPCBjdXJyZW50U0wpCiAgICAgICAgICAgIHsKICAgICAgICAgICAgICAgbmV3U0wgPSBNYXRoUm91bmQoYmVzdFNlbGxUYXJnZXRTTCAvIHRpY2tTaXplKSAqIHRpY2tTaXplOwogICAgICAgICAgICAgICBzaG91bGRNb2RpZnkgPSB0cnVlOwogICAgICAgICAgICB9CiAgICAgICAgIH0KICAgICAgfQog",
                "ICAgICAKICAgICAgaWYoc2hvdWxkTW9kaWZ5KQogICAgICB7CiAgICAgICAgIFByaW50KCJCRSBNb2RpZnlpbmcgIyIsIHRpY2tldCwgIiBTTDogIiwgY3VycmVudFNMLCAiIC0+ICIsIG5ld1NMKTsKICAgICAgICAgUmVzZXRMYXN0RXJyb3IoKTsKICAgICAgICAgaWYodHJhZGUuUG9zaXRpb25Nb2RpZnkodGlja2V0LCBuZXdTTCwgY3VycmVudFRQKSkKICAgICAgICAgICAgYWRqdXN0ZWQrKzsKICAgICAgICAgZWxzZQogICAgICAgICAgICBQcmludCgiQkUgTW9kaWZ5IEVycm9yICMiLCB0aWNrZXQsICI6ICIsIEdldExhc3RFcnJvcigpKTsKICAgICAgfQogICB9CiAgIAogICBQcmludCgiUmVkdcOnw6NvIGRlIHJpc2NvIGVtIGNhc2NhdGEgY29uY2x1w61k",
                "YS4gUG9zacOnw7VlcyBwcm90ZWdpZGFzOiAiLCBhZGp1c3RlZCk7Cn0KCi8vKy0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLSsKLy98IEFwcGx5IFRyYWlsaW5nIFN0b3AgbG9naWMgKFN0ZXBwZWQpICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgfAovLystLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0rCnZvaWQgQXBwbHlUcmFpbGluZ1N0b3AoYm9vbCBvbmx5Q3VycmVudFN5bWJvbCkKewogICBQcmludCgiSW5pY2lhbmRvIFRyYWlsaW5nIFN0b3AgZXNjYWxvbmFkby4uLiIpOwogICBpbnQgYWRqdXN0ZWQgPSAw",
                "OwogICAKICAgZm9yKGludCBpID0gUG9zaXRpb25zVG90YWwoKSAtIDE7IGkgPj0gMDsgaS0tKQogICB7CiAgICAgIHVsb25nIHRpY2tldCA9IFBvc2l0aW9uR2V0VGlja2V0KGkpOwogICAgICBpZighUG9zaXRpb25TZWxlY3RCeVRpY2tldCh0aWNrZXQpKSBjb250aW51ZTsKICAgICAgCiAgICAgIHN0cmluZyBzeW0gPSBQb3NpdGlvbkdldFN0cmluZyhQT1NJVElPTl9TWU1CT0wpOwogICAgICBpZihvbmx5Q3VycmVudFN5bWJvbCAmJiBzeW0gIT0gX1N5bWJvbCkgY29udGludWU7CiAgICAgIAogICAgICBsb25nIHR5cGUgPSBQb3NpdGlvbkdldEludGVnZXIoUE9TSVRJT05fVFlQRSk7CiAgICAgIGRvdWJsZSBvcCA9IFBvc2l0aW9uR2V0RG91YmxlKFBPU0lU",
                "SU9OX1BSSUNFX09QRU4pOwogICAgICBkb3VibGUgY3VycmVudFNMID0gUG9zaXRpb25HZXREb3VibGUoUE9TSVRJT05fU0wpOwogICAgICBkb3VibGUgY3VycmVudFRQID0gUG9zaXRpb25HZXREb3VibGUoUE9TSVRJT05fVFApOwogICAgICBkb3VibGUgcG9pbnQgPSBTeW1ib2xJbmZvRG91YmxlKHN5bSwgU1lNQk9MX1BPSU5UKTsKICAgICAgZG91YmxlIHRpY2tTaXplID0gU3ltYm9sSW5mb0RvdWJsZShzeW0sIFNZTUJPTF9UUkFERV9USUNLX1NJWkUpOwogICAgICBpZih0aWNrU2l6ZSA8PSAwKSB0aWNrU2l6ZSA9IHBvaW50OwogICAgICAKICAgICAgZG91YmxlIGJpZCA9IFN5bWJvbEluZm9Eb3VibGUoc3ltLCBTWU1CT0xfQklEKTsKICAgICAgZG91Ymxl",
                "IGFzayA9IFN5bWJvbEluZm9Eb3VibGUoc3ltLCBTWU1CT0xfQVNLKTsKICAgICAgZG91YmxlIHN0b3BMZXZlbCA9IFN5bWJvbEluZm9JbnRlZ2VyKHN5bSwgU1lNQk9MX1RSQURFX1NUT1BTX0xFVkVMKSAqIHBvaW50OwogICAgICAKICAgICAgZG91YmxlIG5ld1NMID0gMC4wOwogICAgICBib29sIHNob3VsZE1vZGlmeSA9IGZhbHNlOwoKICAgICAgaWYodHlwZSA9PSBQT1NJVElPTl9UWVBFX0JVWSkKICAgICAgewogICAgICAgICBkb3VibGUgcG9pbnRzUHJvZml0ID0gKGJpZCAtIG9wKSAvIHBvaW50OwogICAgICAgICBpbnQgc3RlcHMgPSAoaW50KU1hdGhGbG9vcihwb2ludHNQcm9maXQgLyBNYXRoTWF4KDEsIElucFRyYWlsaW5nUG9pbnRzKSk7CiAgICAg",
                "ICAgIAogICAgICAgICBpZihzdGVwcyA+PSAxKQogICAgICAgICB7CiAgICAgICAgICAgIGRvdWJsZSB0YXJnZXRTTCA9IG9wICsgKHN0ZXBzIC0gMSkgKiBJbnBUcmFpbGluZ1BvaW50cyAqIHBvaW50OwogICAgICAgICAgICB0YXJnZXRTTCA9IE1hdGhSb3VuZCh0YXJnZXRTTCAvIHRpY2tTaXplKSAqIHRpY2tTaXplOwogICAgICAgICAgICAKICAgICAgICAgICAgLy8gVmVyaWZpY2Egc2UgbyBub3ZvIFNMIMOpIG1lbGhvciBxdWUgbyBhdHVhbCBlIGxlZ2FsbWVudGUgdsOhbGlkbwogICAgICAgICAgICBpZigoY3VycmVudFNMID09IDAgfHwgdGFyZ2V0U0wgPiBjdXJyZW50U0wgKyBwb2ludCkgJiYgdGFyZ2V0U0wgPD0gYmlkIC0gc3RvcExldmVsKQogICAg",
                "ICAgICAgICB7CiAgICAgICAgICAgICAgIG5ld1NMID0gdGFyZ2V0U0w7CiAgICAgICAgICAgICAgIHNob3VsZE1vZGlmeSA9IHRydWU7CiAgICAgICAgICAgIH0KICAgICAgICAgfQogICAgICB9CiAgICAgIGVsc2UgaWYodHlwZSA9PSBQT1NJVElPTl9UWVBFX1NFTEwpCiAgICAgIHsKICAgICAgICAgZG91YmxlIHBvaW50c1Byb2ZpdCA9IChvcCAtIGFzaykgLyBwb2ludDsKICAgICAgICAgaW50IHN0ZXBzID0gKGludClNYXRoRmxvb3IocG9pbnRzUHJvZml0IC8gTWF0aE1heCgxLCBJbnBUcmFpbGluZ1BvaW50cykpOwogICAgICAgICAKICAgICAgICAgaWYoc3RlcHMgPj0gMSkKICAgICAgICAgewogICAgICAgICAgICBkb3VibGUgdGFyZ2V0U0wgPSBvcCAt",
                "IChzdGVwcyAtIDEpICogSW5wVHJhaWxpbmdQb2ludHMgKiBwb2ludDsKICAgICAgICAgICAgdGFyZ2V0U0wgPSBNYXRoUm91bmQodGFyZ2V0U0wgLyB0aWNrU2l6ZSkgKiB0aWNrU2l6ZTsKICAgICAgICAgICAgCiAgICAgICAgICAgIGlmKChjdXJyZW50U0wgPT0gMCB8fCB0YXJnZXRTTCA8IGN1cnJlbnRTTCAtIHBvaW50KSAmJiB0YXJnZXRTTCA+PSBhc2sgKyBzdG9wTGV2ZWwpCiAgICAgICAgICAgIHsKICAgICAgICAgICAgICAgbmV3U0wgPSB0YXJnZXRTTDsKICAgICAgICAgICAgICAgc2hvdWxkTW9kaWZ5ID0gdHJ1ZTsKICAgICAgICAgICAgfQogICAgICAgICB9CiAgICAgIH0KCiAgICAgIGlmKHNob3VsZE1vZGlmeSkKICAgICAgewogICAgICAgICBp",
                "Zih0cmFkZS5Qb3NpdGlvbk1vZGlmeSh0aWNrZXQsIG5ld1NMLCBjdXJyZW50VFApKQogICAgICAgICAgICBhZGp1c3RlZCsrOwogICAgICB9CiAgIH0KICAgUHJpbnQoIlRyYWlsaW5nIFN0b3AgZmluYWxpemFkby4gIiwgYWRqdXN0ZWQsICIgcG9zacOnw7VlcyBhanVzdGFkYXMuIik7Cn0KCi8vKy0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLSsKCi8vKy0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLSsKLy98IE9uVGltZXIgZnVuY3Rpb24gZm9yIEF1dG8tUmVwZWF0IGFuZCBTdGF0ZSBTeW5jICAgICAgICAgICAgICAg",
                "ICAgfAovLystLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0tLS0rCnZvaWQgT25UaW1lcigpCnsKICAgLy8gU2luY3Jvbml6YcOnw6NvIGNvbnTDrW51YSBkbyBlc3RhZG8gQUNUSVZFL0lOQUNUSVZFCiAgIGlmKEdsb2JhbFZhcmlhYmxlQ2hlY2soZ3ZBY3RpdmUpKQogICB7CiAgICAgIGJvb2wgZ2xvYmFsU3RhdGUgPSAoYm9vbClHbG9iYWxWYXJpYWJsZUdldChndkFjdGl2ZSk7CiAgICAgIGlmKGlzQWN0aXZlICE9IGdsb2JhbFN0YXRlKQogICAgICB7CiAgICAgICAgIGlzQWN0aXZlID0gZ2xvYmFsU3RhdGU7CiAgICAgICAgIFVwZGF0ZVN0YXR1c1VJKCk7CiAgICAgIH0KICAgfQoKICAgLy8g",
                "LS0tIEhlYXJ0YmVhdCBhIGNhZGEgNjAgc2VndW5kb3MgLS0tCiAgIGlmKEdldFRpY2tDb3VudCgpIC0gbGFzdEhlYXJ0YmVhdCA+IDYwMDAwKQogICB7CiAgICAgIFNlbmRIZWFydGJlYXQoKTsKICAgICAgbGFzdEhlYXJ0YmVhdCA9IEdldFRpY2tDb3VudCgpOwogICB9CgogICAvLyBTaW5jcm9uaXphw6fDo28gZGEgcG9zacOnw6NvIGRvIHBhaW5lbAogICBib29sIHBvc0NoYW5nZWQgPSBmYWxzZTsKICAgaWYoR2xvYmFsVmFyaWFibGVDaGVjayhndlBvc1gpICYmICFpc0RyYWdnaW5nKQogICB7CiAgICAgIGludCBnbG9iYWxYID0gKGludClHbG9iYWxWYXJpYWJsZUdldChndlBvc1gpOwogICAgICBpZihwYW5lbFggIT0gZ2xvYmFsWCkKICAgICAgewogICAg",
                "ICAgICBwYW5lbFggPSBnbG9iYWxYOwogICAgICAgICBwb3NDaGFuZ2VkID0gdHJ1ZTsKICAgICAgfQogICB9CiAgIGlmKEdsb2JhbFZhcmlhYmxlQ2hlY2soZ3ZQb3NZKSAmJiAhaXNEcmFnZ2luZykKICAgewogICAgICBpbnQgZ2xvYmFsWSA9IChpbnQpR2xvYmFsVmFyaWFibGVHZXQoZ3ZQb3NZKTsKICAgICAgaWYocGFuZWxZICE9IGdsb2JhbFkpCiAgICAgIHsKICAgICAgICAgcGFuZWxZID0gZ2xvYmFsWTsKICAgICAgICAgcG9zQ2hhbmdlZCA9IHRydWU7CiAgICAgIH0KICAgfQogICBpZihwb3NDaGFuZ2VkKQogICAgICBVcGRhdGVVSVBvc2l0aW9uKCk7CgogICAvLyBUUlVFIDEtQUNUSU9OLVBFUi1DTElDSyBMT0dJQwogICAvLyBXZSB1c2UgR2V0QXN5",
                "bmNLZXlTdGF0ZSBmcm9tIFdpbmRvd3MgQVBJIHRvIGNoZWNrIHRoZSBwaHlzaWNhbCBrZXlib2FyZCBzdGF0ZS4KICAgLy8gSWYgaXQgcmV0dXJucyAwLCB0aGUga2V5IGlzIGN1cnJlbnRseSBOT1QgcHJlc3NlZC4gCiAgIC8vIFdlIGNhc3QgdGhlIEVOVU1fS0VZUyB0byBpbnQgYXMgaXQgbWFwcyBkaXJlY3RseSB0byBzdGFuZGFyZCBWaXJ0dWFsIEtleSBDb2Rlcy4KICAgaWYoYmxvY2tCdXkpCiAgIHsKICAgICAgaWYoR2V0QXN5bmNLZXlTdGF0ZSgoaW50KUlucEtleUJ1eSkgPT0gMCkKICAgICAgICAgYmxvY2tCdXkgPSBmYWxzZTsKICAgfQogICAKICAgaWYoYmxvY2tTZWxsKQogICB7CiAgICAgIGlmKEdldEFzeW5jS2V5U3RhdGUoKGludClJbnBLZXlT",
                "ZWxsKSA9PSAwKQogICAgICAgICBibG9ja1NlbGwgPSBmYWxzZTsKICAgfQoKICAgaWYoIWlzSG9sZGluZ0luYyAmJiAhaXNIb2xkaW5nRGVjKSByZXR1cm47CiAgIAogICBpZihHZXRUaWNrQ291bnQoKSAtIGhvbGRTdGFydFRpbWUgPiA1MDApIC8vIDUwMG1zIGRlbGF5IGJlZm9yZSBhdXRvLXJlcGVhdAogICB7CiAgICAgIGlmKGlzSG9sZGluZ0luYykKICAgICAgewogICAgICAgICBjdXJyZW50TG90ID0gTm9ybWFsaXplTG90KGN1cnJlbnRMb3QgKyBHZXRFZmZlY3RpdmVMb3RTdGVwKCkpOwogICAgICAgICBTeW5jTG90VUkoKTsKICAgICAgICAgT2JqZWN0U2V0SW50ZWdlcigwLCBPQkpfTE9UX0lOQywgT0JKUFJPUF9TVEFURSwgdHJ1ZSk7CiAgICAgIH0K",
                "ICAgICAgZWxzZSBpZihpc0hvbGRpbmdEZWMpCiAgICAgIHsKICAgICAgICAgY3VycmVudExvdCA9IE5vcm1hbGl6ZUxvdChjdXJyZW50TG90IC0gR2V0RWZmZWN0aXZlTG90U3RlcCgpKTsKICAgICAgICAgU3luY0xvdFVJKCk7CiAgICAgICAgIE9iamVjdFNldEludGVnZXIoMCwgT0JKX0xPVF9ERUMsIE9CSlBST1BfU1RBVEUsIHRydWUpOwogICAgICB9CiAgIH0KfQoKCg=="
            };
            // The fragments are concatenated without separators, so the result is one continuous
            // Base64 string.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (var p in parts) sb.Append(p);
            // Decoded from Base64 to bytes and then read as UTF-8. Convert.FromBase64String throws
            // a FormatException on malformed input, which would reach OnInstallClick's outer
            // catch.
            string res = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(sb.ToString()));
            // UTF8.GetString keeps a leading byte-order mark as the character U+FEFF, so it is
            // removed here before any text work.
            if (res.Length > 0 && res[0] == 0xFEFF) res = res.Substring(1);
            // Any occurrences of the two service URLs are replaced with API_BASE. Replace makes a
            // single pass, so the inserted value is not scanned again.
            res = res.Replace("https://admin-panel.example", API_BASE).Replace("https://license-service.example", API_BASE);
            // The caller still substitutes the key and name placeholders into this returned text
            // before writing it.
            return res;
        }
    }
}
