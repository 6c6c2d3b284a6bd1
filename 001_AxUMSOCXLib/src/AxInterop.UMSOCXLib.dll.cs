/*
 * Hosts a COM ActiveX control, identified by its class ID, as a Windows Forms control through
 * AxHost. AttachInterfaces casts the hosted object to _DUmsocx and stores it in ocx. Each property
 * and method forwards to ocx and throws InvalidActiveXStateException while ocx is null. CreateSink
 * connects an event multicaster to the control's event interface, and DetachSink disconnects it
 * through the saved cookie; exceptions in all three steps are swallowed.
 */
namespace AxUMSOCXLib {
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Runtime.InteropServices;
    
    
    [DesignTimeVisibleAttribute(true)]
    [AxHost.ClsidAttribute("{e083e848-b477-4f16-bcd5-72d74bc1e2af}")]
    public class AxUmsocx : AxHost {
        /// <summary>
        /// Stays null until AttachInterfaces succeeds.
        /// </summary>
        private UMSOCXLib._DUmsocx ocx;
        private AxUmsocxEventMulticaster eventMulticaster;
        /// <summary>
        /// Kept so DetachSink can break the connection made in CreateSink.
        /// </summary>
        private AxHost.ConnectionPointCookie cookie;
        public AxUmsocx() : 
                base("e083e848-b477-4f16-bcd5-72d74bc1e2af") {
            // Routes AxHost's about-box request to AboutBox, which needs ocx attached.
            this.SetAboutBoxDelegate(new AxHost.AboutBoxDelegate(this.AboutBox));
        }
        /// <summary>
        /// The dispatch ID matches the COM member; hidden from designer serialization, so the value
        /// is not written into form code.
        /// </summary>
        [DispIdAttribute(1)]
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public virtual string bankrequest {
            get {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("bankrequest", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.bankrequest;
            }
            set {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("bankrequest", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.bankrequest = value;
            }
        }
        [DispIdAttribute(2)]
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public virtual string BankResponse {
            get {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("BankResponse", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.BankResponse;
            }
            set {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("BankResponse", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.BankResponse = value;
            }
        }
        public virtual short trans() {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("trans", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            short tempResult;
            // The control's short result is passed back unchanged.
            tempResult = this.ocx.trans();
            return tempResult;
        }
        public virtual void AboutBox() {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("AboutBox", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.AboutBox();
        }
        protected override void CreateSink() {
            try {
                this.eventMulticaster = new AxUmsocxEventMulticaster(this);
                // If either step throws, no events reach the multicaster.
                this.cookie = new AxHost.ConnectionPointCookie(this.ocx, this.eventMulticaster, typeof(UMSOCXLib._DUmsocxEvents));
            }
            catch (System.Exception ) {
            }
        }
        protected override void DetachSink() {
            try {
                // If CreateSink left cookie null, the resulting exception is caught below.
                this.cookie.Disconnect();
            }
            catch (System.Exception ) {
            }
        }
        protected override void AttachInterfaces() {
            try {
                // A failed cast is swallowed and leaves ocx null.
                this.ocx = ((UMSOCXLib._DUmsocx)(this.GetOcx()));
            }
            catch (System.Exception ) {
            }
        }
    }
}
