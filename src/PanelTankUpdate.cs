/*
 * Drives the tank upgrade screen, which shows property details for the selected role and lets the
 * player browse roles with the same carport slide animation as the selection screen. On enable it
 * hides its widgets and reveals them in stages, enabling input only at the end. Back reopens
 * PanelSelectTank without a new push-role choice and returns the camera to the tank view.
 */
using UnityEngine;
using System.Collections;

public class PanelTankUpdate : MonoBehaviour {

        public const string panelName = "PanelTankUpdate";
        public static PanelTankUpdate self;
        public TanksBtnCntrl tanksBtnCntrl;

        public SelectPoint selectPoints;
        public PropertyDetials propertyDetials;
        public SlideEventTrigger slideEventTrigger;
        public Transform btnBackTF;

        [System.NonSerialized]
        public bool canClick;

        private bool beBackSelectChapter;

        void Awake()
        {
            slideEventTrigger.setMoveAction(BtnLeft, BtnRight, BtnClickRole);
        }

        void OnEnable()
        {
            UiDepth.self.SetPanelDepthOrder(gameObject);
            // Registers the back handler for the shared UiMgr stack; OnDisable pops it in LIFO
            // order, along with the depth order and any open tips.
            UiMgr.self.PanelAction.Add(() => { BtnBack(); });

            // The model is not swapped on entry; the carport already shows the selected role from
            // the selection screen.
            showDetials(false);
            initPanelAni();
        }

        void OnDisable()
        {
            UiDepth.self.RemovePanelDepthOrder();

            if(UiMgr.self.PanelAction.Count >= 1)
                UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);

            UiMgr.self.panelShowTips.HideAll();
        }

        public static bool bePanelActive()
        {
            if (self == null || !self.gameObject.activeSelf)
                return false;

            return true;
        }
        public static void OpenPanel(bool beBackSelectChapter)
        {
            if (self == null)
            {
                Transform curPanel = UiMgr.self.GetPanel(panelName);
                if (curPanel)
                    self = curPanel.GetComponent<PanelTankUpdate>();
            }
            self.openPanel(beBackSelectChapter);
        }
        private void openPanel(bool beBackSelectChapter)
        {
            // Stored before activation so BtnBack knows which screen PanelSelectTank should return
            // to later.
            this.beBackSelectChapter = beBackSelectChapter;
            gameObject.SetActive(true);
        }


        private void initPanel()
        {
            propertyDetials.gameObject.SetActive(false);
            tanksBtnCntrl.gameObject.SetActive(false);
            btnBackTF.gameObject.SetActive(false);
        }

        private void initPanelAni()
        {
            canClick = false;
            initPanel();
            StartCoroutine(showInitPanelAni());
        }

        /// <summary>
        /// Staged reveal: details at once, the button bar and its intro animation after 0.3
        /// seconds, then the back button 0.2 seconds later, when clicks also open.
        /// </summary>
        IEnumerator showInitPanelAni()
        {
            propertyDetials.gameObject.SetActive(true);
            yield return new WaitForSeconds(0.3f);
            tanksBtnCntrl.gameObject.SetActive(true);
            tanksBtnCntrl.showInitAni();

            yield return new WaitForSeconds(0.2f);
            btnBackTF.gameObject.SetActive(true);
            canClick = true;
        }

        public void BtnBack()
        {
            Logment.GetInstance.SendPageLog(false, "返回按钮", "熊大坦克选择界面");
            gameObject.SetActive(false);
            // Passing showproperty true keeps the current selection rather than jumping to a
            // pushed or best role; bebackplane false skips that panel's own camera move, which is
            // started on the next line with no callback.
            PanelSelectTank.OpenPanel(beBackSelectChapter, true, false);
            PanelCarport.self.setCameraMoveChange(CameraMoveType.坦克界面, null);
        }
        public void BtnLeft()
        {
            if (!canClick)
                return;
            // Wraps the shared index the same way as the selection panel: 0 goes to MaxPlayer - 1
            // and back.
            Data.self.curPlayerI--;
            if (Data.self.curPlayerI < 0)
                Data.self.curPlayerI = Data.MaxPlayer - 1;
            changeRoleShow(false);
        }
        public void BtnRight()
        {
            if (!canClick)
                return;
            Data.self.curPlayerI++;
            if (Data.self.curPlayerI >= Data.MaxPlayer)
                Data.self.curPlayerI = 0;
            changeRoleShow(true);
        }
        public void BtnClickRole()
        {
            if (!canClick)
                return;
            PanelCarport.self.tankCarport.ShowSpecialAni();
        }

        public void showDetials(bool change)
        {
            if (change)
                PanelCarport.self.tankCarport.ShowChangeRoles(Data.self.curPlayerI);
            tanksBtnCntrl.showBtn(true);
            selectPoints.setPointIndex(Data.self.curPlayerI);
            propertyDetials.showDetials(RoleType.T_Tank, Data.self.curPlayerI);

        }
        void changeRoleShow(bool right)
        {
            canClick = false;
            Data.self.SetSaveData();
            StartCoroutine(roleShowMoveAni(right));
        }

        /// <summary>
        /// Same slide-out, swap and slide-in order as PanelSelectTank, but input reopens after 0.4
        /// seconds instead of 0.8.
        /// </summary>
        IEnumerator roleShowMoveAni(bool right)
        {
            if (right)
                PanelCarport.self.tankCarport.moveLeftOutRoles();
            else
                PanelCarport.self.tankCarport.moveRightOutRoles();
            yield return new WaitForSeconds(0.3f);
            showDetials(true);
            if (right)
                PanelCarport.self.tankCarport.moveRightInRoles();
            else
                PanelCarport.self.tankCarport.moveLeftInRoles();
            yield return new WaitForSeconds(0.4f);
            canClick = true;
        }
    }
