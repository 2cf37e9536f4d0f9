namespace Populous_IDE { public class ctlDXView : System.Windows.Forms.UserControl { } }
