using System.ComponentModel;

namespace Selvania.Model
{
    /// <summary>
    /// 可绑定模型的基类；属性通过 Set 赋值并发出 PropertyChanged 通知。
    /// </summary>
    public class PropertyChangedBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected internal void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
