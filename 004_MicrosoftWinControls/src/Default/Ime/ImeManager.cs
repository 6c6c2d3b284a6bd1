/*
 * Switches the system's current input language among the installed ones, choosing either the last
 * entry or the next one in a list that is rebuilt on every call. SetImeList builds the list, and
 * m_currentImeIndex keeps the chosen position between calls. The switch itself happens later in
 * the timer's tick, which stops the timer so each request switches only once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Microsoft.WinControls.Default.Ime
{
    public class ImeManager : System.ComponentModel.Component
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Timer timer1;

        public ImeManager()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Adds itself to the given container so it is disposed along with the container.
        /// </summary>
        public ImeManager(System.ComponentModel.IContainer container)
        {
            container.Add(this);

            InitializeComponent();
        }


        #region Properties
        private int m_currentImeIndex;
        private List<InputLanguage> m_imeList;


        /// <summary>
        /// The setter passes the value on to the timer. Until it is called, the timer keeps its own
        /// default interval.
        /// </summary>
        private int m_delayTime = 100;
        public int DelayTime
        {
            get { return m_delayTime; }
            set 
            { 
                m_delayTime = value;
                this.timer1.Interval = value;
            }
        }
        #endregion

        /// <summary>
        /// Stopping first turns each Start into a single delayed switch. The list may have been
        /// rebuilt shorter since the index was chosen, so an empty list or an index at or past the
        /// end switches nothing.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            this.timer1.Stop();
            List<InputLanguage> list=this.m_imeList;
            if (list == null || m_currentImeIndex >= list.Count)
            {
                return;
            }
            InputLanguage.CurrentInputLanguage =list[this.m_currentImeIndex];
           
        }

        /// <summary>
        /// Selects the last entry. With an empty list the index becomes 0, which the tick then
        /// ignores.
        /// </summary>
        public void SwitchToEnd(bool _isChinese=true)
        {
            this.SetImeList(_isChinese);
            m_currentImeIndex = m_imeList.Count - 1;
            if (m_currentImeIndex < 0)
            {
                m_currentImeIndex = 0;
            }
            this.timer1.Start();
        }

        /// <summary>
        /// Advances with wrap-around: with three entries, index 2 goes to 0 and index 0 goes to 1.
        /// An empty list shows a message and schedules no switch.
        /// </summary>
        public void SwitchToNext(bool _isChinese=true)
        {
            this.SetImeList(_isChinese);
            List<InputLanguage> list = this.m_imeList;
            if (list.Count == 0)
            {
                MessageBox.Show("还没有安装输入法！");
                return;
            }
            if (m_currentImeIndex >= list.Count - 1)
            {
                m_currentImeIndex = 0;
            }
            else
            {
                m_currentImeIndex++;
            }
            this.timer1.Start();
        }

        /// <summary>
        /// With _isChinese true, only languages whose culture name is exactly zh-CN are kept.
        /// Otherwise every installed language is kept, in installed order.
        /// </summary>
        private void SetImeList(bool _isChinese)
        {
            InputLanguageCollection collection = InputLanguage.InstalledInputLanguages;
            List<InputLanguage> imeList = new List<InputLanguage>();
            foreach (InputLanguage l in collection)
            {
                if (_isChinese)
                {
                    if (l.Culture.Name == "zh-CN")
                    {
                        imeList.Add(l);
                    }
                }
                else
                {
                    imeList.Add(l);
                }
            }
            m_imeList = imeList;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
        }

    }
}
