using System.Windows.Forms;

namespace solrilin.locators.common.hardware
{
    /// <summary>
    /// Receives a Windows Forms Message, a struct passed by value.
    /// </summary>
    public delegate void SystemMessageDelegate(Message message);

    /// <summary>
    /// Used to indicate the source of a message.
    /// </summary>
    public interface SystemMessageSource {
        void addSystemMessageDelegate(SystemMessageDelegate messageDelegate);
    }
}
