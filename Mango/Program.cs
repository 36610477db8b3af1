using System;
using System.Windows.Forms;
using MangoMVC.Controller;
using MangoMVC.Model;

namespace Mango
{
    static class Program
    {
        /// <summary>
        /// 프로그램 시작점: 모델, 메인 뷰, 메인 컨트롤러를 만들고 메인 뷰를 실행
        /// </summary>
        [STAThread]
        static void Main()
        {
            MangoModel model = new MangoModel();
            MainView view = new MainView();
            new MainController(view, model);
            // Load opens the login dialog; when it is closed instead, the main view is gone before
            // the message loop would start.
            view.Show();
            if (!view.IsDisposed)
                Application.Run(view);
        }
    }
}
