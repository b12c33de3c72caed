/*
 * Settings panel: the music and sound buttons flip the BMSoundHelper flags and redraw their open
 * and close children, the contact button opens the customer panel, and changeID logs the player
 * out. Toggle visuals are synced with the stored flags once in OnStart.
 */
using UnityEngine;
using UnityEngine.UI;

    public class SetPanelHandler : BaseUI
    {
        public override EnumUIType GetUIType()
        {
            return EnumUIType.SetPanel;
        }


        private Button changeID;
        
        private Button tellme;
        
        private Button musicBtn;

        private Button soundBtn;

        protected override void OnAwake()
        {
            base.OnAwake();
            musicBtn = Find("musicBtn").GetComponent<Button>();
            soundBtn = Find("soundBtn").GetComponent<Button>();
            changeID = Find("changeID").GetComponent<Button>();
            tellme = Find("tellme").GetComponent<Button>();
        }

        protected override void OnStart()
        {
            base.OnStart();
            musicBtn.onClick.AddListener(OnClickSettingBgm);
            soundBtn.onClick.AddListener(OnClickSettingSfx);

            // Syncs each button's icon to the current flag, so a setting that was already off
            // shows as off when the panel opens.
            Select(musicBtn.gameObject,BMSoundHelper.EnableBGM);
            Select(soundBtn.gameObject, BMSoundHelper.EnableSFX);

            tellme.onClick.AddListener(()=>
            {              
                UIManager.Instance.OpenUI(EnumUIType.CustomerPanel);
            });

            changeID.onClick.AddListener(()=>
            {
                PlayerModel.Instance.LogOut();
            });
            
            GameSwitchMgr._instance.SetSwitchObj((int)EnumSwitchType.Service,tellme.gameObject);
        }


        private void OnClickSettingBgm()
        {
            
            BMSoundHelper.EnableBGM = !BMSoundHelper.EnableBGM;
            // Music also needs AppMain.BGMSetting after the flag changes; the sound toggle makes
            // no such call.
            AppMain.Instance.BGMSetting();
            // The click sound plays after the flag has already been flipped.
            BMSoundHelper.Play("common_button");
            Select(musicBtn.gameObject, BMSoundHelper.EnableBGM);
            
        }

        private void OnClickSettingSfx()
        {
            
            BMSoundHelper.EnableSFX = !BMSoundHelper.EnableSFX;
            BMSoundHelper.Play("common_button");
            Select(soundBtn.gameObject, BMSoundHelper.EnableSFX);

        }
        /// <summary>
        /// Shows the open child when isSelect is true and the close child otherwise, so exactly one
        /// of the two is active after each call.
        /// </summary>
        void Select(GameObject obj,bool isSelect)
        {
            obj.transform.Find("open").gameObject.SetActive(isSelect);
            obj.transform.Find("close").gameObject.SetActive(!isSelect);

        }


    }
