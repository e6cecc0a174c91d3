/*
 * Builds and registers, once, every prefab the game scripts load through Resources. These are the
 * popup windows found by reflection, the windows named in the Ui_Path config, the chat bubble, the
 * table and the hall and lobby scenes. RegisterAll first collects the popups by window name. It
 * then walks the config so each Source path gets either that popup or a Plain prefab, registers
 * the fixed paths, and finally rearranges and captions the parts of a few views. The helpers at
 * the end build named panels, buttons and texts; Caption relies on each button having a child
 * called Text that holds a Text component.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The prefabs Unity's editor would hold: one per window in Ui_Path, the seat chat bubble and
    /// the scenes (the Xoc Dia table, Hall, Lobby). The builder fills the views' fields; the rest
    /// is set here.
    /// </summary>
    public static class Prefabs
    {
        /// <summary>
        /// Resources path of the table scene; the hall and lobby scenes are registered under the
        /// same Scenes/ prefix.
        /// </summary>
        public const string TABLE = "Scenes/XocDia";
        public const string PLAYER_CHAT = "UI/Chat/player_chat";
        // The header with the user's name, money and avatar, for a hall or lobby scene.
        public const string USER_INFO = "UI/Common/user_info";

        /// <summary>
        /// Set before anything is built, so every later call returns at once instead of registering
        /// all prefabs a second time.
        /// </summary>
        static bool registered;

        public static void RegisterAll()
        {
            if (registered)
            {
                return;
            }
            registered = true;

            // Each popup names its own window.
            Dictionary<string, GameObject> views = new Dictionary<string, GameObject>();
            // Scans the assembly that declares PopupBase and skips abstract classes, which cannot
            // be built. Each built popup gets a btnClose button captioned X and is keyed by its
            // uiName, so if two popups share a uiName only the later one stays in views.
            foreach (Type t in typeof(PopupBase).Assembly.GetTypes())
            {
                if (t.IsSubclassOf(typeof(PopupBase)) && !t.IsAbstract)
                {
                    GameObject go = Prefab.Build(t.Name, t);
                    PopupBase popup = (PopupBase)go.GetComponent(t);
                    popup.btnClose = new Button[] { NewButton(go.transform, "btnClose", "X") };
                    views[popup.uiName] = go;
                }
            }

            // The config's UI array gives each window a Name and a Source. Every Source is
            // registered with the popup whose uiName equals Name, or with a Plain prefab when none
            // does. An entry lacking Name or Source makes GetProperty throw.
            TextAsset table = Resources.Load("Config/Component/Ui_Path") as TextAsset;
            using (JsonDocument doc = JsonDocument.Parse(table.text))
            {
                foreach (JsonElement item in doc.RootElement.GetProperty("UI").EnumerateArray())
                {
                    string name = item.GetProperty("Name").GetString();
                    GameObject prefab;
                    if (!views.TryGetValue(name, out prefab))
                    {
                        prefab = Plain(name);
                    }
                    Resources.Register(item.GetProperty("Source").GetString(), prefab);
                }
            }

            Resources.Register(PLAYER_CHAT, Prefab.Build<PlayerChatView>("player_chat"));
            Resources.Register(TABLE, XocDia());

            Resources.Register(USER_INFO, UserInfo());
            // Hall and Lobby each call UserInfo, so each scene gets a header of its own besides
            // the one registered at USER_INFO.
            Resources.Register("Scenes/Hall", Scene("Hall"));
            Resources.Register("Scenes/Lobby", Scene("Lobby"));

            // These look up windows by uiName, and the indexer throws KeyNotFoundException if no
            // popup with that name was found above. Their changes are made on the objects held in
            // views, which are the ones passed to Register above.
            Mail(views["ui_mail"].GetComponent<MessageView>());
            Card(views["ui_recharge_card"].GetComponent<RechargeCardView>());
            InApp(views["ui_recharge_inapp"].GetComponent<RechargeIAPView>());
            Caption(views["ui_recharge_giftcode"].GetComponent<RechargeGiftcodeView>().btnAccept, "Nạp");
            InviteFriendView invite = views["ui_invite_friend"].GetComponent<InviteFriendView>();
            Caption(invite.btnInvite, "Mời bạn");
            Caption(invite.btnSMS, "SMS");
            Caption(invite.btnMail, "Mail");
            Caption(invite.btnConfirm, "Xác nhận");
            Caption(invite.btnLike, "Thích");
            Caption(invite.btnShare, "Chia sẻ");
        }

        /// <summary>
        /// Picks the prefab for a window with no PopupBase view. The loading window gets Loading,
        /// and each of the four dialog windows gets its own DialogManager prefab with OK and Hủy
        /// captions.
        /// </summary>
        static GameObject Plain(string name)
        {
            switch (name)
            {
                case "ui_loading":
                    return Prefab.Build<Loading>(name);
                case "ui_message":
                case "ui_message_warning":
                case "ui_confirm":
                case "ui_dialog":
                    GameObject dialog = Prefab.Build<DialogManager>(name);
                    DialogManager manager = dialog.GetComponent<DialogManager>();
                    Caption(manager.btnOK, "OK");
                    Caption(manager.btnCancel, "Hủy");
                    return dialog;
                default:
                    // A window without a view class in these scripts: an empty panel.
                    return Prefab.Build(name);
            }
        }

        /// <summary>
        /// The four tabs hold their own parts; the row prefab carries MessageItem, Button and
        /// Image on one object.
        /// </summary>
        static void Mail(MessageView view)
        {
            Transform root = view.transform;
            Caption(view.panelThuDen, "Thư đến");
            Caption(view.panelThuDi, "Thư đi");
            Caption(view.panelGuiThu, "Gửi thư");
            Caption(view.panelHotro, "Hỗ trợ");
            Caption(view.btnSend, "Gửi");
            Caption(view.btnTraloi, "Trả lời");
            Caption(view.btnXoa, "Xóa");
            Caption(view.btnQuayLai, "Quay lại");
            Caption(view.btnSendToAdmin, "Gửi");
            // Gives the current-tab button a Text child named Text, the child Caption and Game's
            // caption search read; it starts empty.
            NewText(view.currentButton.transform, "Text", string.Empty);

            // Each tab panel gathers the builder's loose controls under one parent, so showing or
            // hiding the panel shows or hides them together.
            GameObject inbox = Panel(root, "tabThuDen", view.objAllOnGoingMessage);
            GameObject outbox = Panel(root, "tabThuDi", view.objAllOutGoingMessage);
            GameObject compose = Panel(root, "tabGuiThu", view.input_to_user.gameObject, view.input_subject.gameObject,
                view.input_content.gameObject, view.btnSend.gameObject, view.btnSearchFriend.gameObject);
            GameObject support = Panel(root, "tabHoTro", view.txtPhone.gameObject, view.txtFanpage.gameObject, view.btnGo.gameObject,
                view.inputTieuDe.gameObject, view.inputNoiDung.gameObject, view.btnSendToAdmin.gameObject,
                view.btnEmailHoTro.gameObject, view.btnHuongDan.gameObject);
            // The order matches the tab captions above, and index 0 is the inbox, which is also
            // set as currentUI.
            view.ui = new GameObject[] { inbox, outbox, compose, support };
            // The opened message's texts and its reply, delete and back buttons move under
            // objContentMessage, which is then hidden, so none of them show at first.
            foreach (Text t in new Text[] { view.txtUser, view.txtTitle, view.txtContent, view.txtDate })
            {
                t.transform.SetParent(view.objContentMessage.transform, false);
            }
            foreach (Button b in new Button[] { view.btnTraloi, view.btnXoa, view.btnQuayLai })
            {
                b.transform.SetParent(view.objContentMessage.transform, false);
            }
            view.objContentMessage.SetActive(false);
            view.currentUI = inbox;

            // The builder's row is taken out of the window so it no longer appears among the
            // view's children; the row built next replaces it as the prefab.
            view.messageItemPrefab.transform.SetParent(null, false);
            GameObject row = Prefab.Build("message", typeof(MessageItem), typeof(Button), typeof(Image));
            MessageItem item = row.GetComponent<MessageItem>();
            Caption(item.btnXoa, "Xóa");
            // The row's view is set by MessageView when it makes the row.
            item.view.transform.SetParent(null, false);
            item.view = null;
            view.messageItemPrefab = row;
        }

        /// <summary>
        /// A card type row: Button and RawImage beside RechargeCardItem, its marker hidden.
        /// </summary>
        static void Card(RechargeCardView view)
        {
            // Same pattern as the mail row: the builder's item and its separate image are
            // detached, and the card uses the RawImage on its own GameObject instead. objActive
            // starts inactive.
            Caption(view.btnAccept, "Nạp");
            view.itemCard.transform.SetParent(null, false);
            GameObject item = Prefab.Build("card", typeof(RechargeCardItem), typeof(Button), typeof(RawImage));
            RechargeCardItem card = item.GetComponent<RechargeCardItem>();
            card.img.transform.SetParent(null, false);
            card.img = item.GetComponent<RawImage>();
            card.objActive.SetActive(false);
            view.itemCard = item;
        }

        static void InApp(RechargeIAPView view)
        {
            // The builder's product item is detached and replaced by one whose GameObject carries
            // both RechargeIAPItem and Button.
            view.iapItem.transform.SetParent(null, false);
            view.iapItem = Prefab.Build("product", typeof(RechargeIAPItem), typeof(Button));
        }

        /// <summary>
        /// The table scene: the builder gives it every control, the seat template and the banker
        /// seat with its player view.
        /// </summary>
        static GameObject XocDia()
        {
            GameObject scene = Prefab.Build<GamePlayXocDiaView>("XocDia");
            GamePlayXocDiaView view = scene.GetComponent<GamePlayXocDiaView>();
            Caption(view.btnRebet, "Đặt lại");
            Caption(view.btnDouble, "Gấp đôi");
            Caption(view.btnSit, "Ngồi");
            Caption(view.btnStand, "Đứng");
            Caption(view.btnQuit, "Thoát");
            Caption(view.btnWaitting, "Chờ");
            Caption(view.bankerView.btnRequestBanker, "Làm cái");
            // The prompt that BankerView hides while a banker sits holds the request button.
            view.bankerView.btnRequestBanker.transform.SetParent(view.bankerView.bankerView.transform, false);
            // Both the seat template and the banker's player view get the Thông tin and Mời
            // captions.
            Seat(view.seatTemplate);
            Seat(view.bankerView.view);
            // The waiting text starts hidden.
            view.txtWaitting.gameObject.SetActive(false);
            return scene;
        }

        static void Seat(PlayerViewBase seat)
        {
            Caption(seat.btnInfo, "Thông tin");
            Caption(seat.btnInvite, "Mời");
        }

        /// <summary>
        /// UserInfoView looks for a "RawImg" child under avtWinphone.
        /// </summary>
        static GameObject UserInfo()
        {
            GameObject header = Prefab.Build<UserInfoView>("user_info");
            UserInfoView view = header.GetComponent<UserInfoView>();
            // Parented with worldPositionStays false, like every part here, so it keeps its local
            // position, rotation and scale under the avatar.
            Prefab.Build<RawImage>("RawImg").transform.SetParent(view.avtWinphone.transform, false);
            return header;
        }

        /// <summary>
        /// A hall or lobby scene: its header; the scene's other parts are not in these scripts.
        /// </summary>
        static GameObject Scene(string name)
        {
            GameObject scene = Prefab.Build(name);
            UserInfo().transform.SetParent(scene.transform, false);
            return scene;
        }

        /// <summary>
        /// Builds a GameObject named name under parent and moves each part into it in the order
        /// given; with no parts the panel stays empty.
        /// </summary>
        static GameObject Panel(Transform parent, string name, params GameObject[] parts)
        {
            GameObject panel = Prefab.Build(name);
            panel.transform.SetParent(parent, false);
            foreach (GameObject part in parts)
            {
                part.transform.SetParent(panel.transform, false);
            }
            return panel;
        }

        /// <summary>
        /// Builds a button under parent with a Text child named Text, the layout Caption expects.
        /// </summary>
        static Button NewButton(Transform parent, string name, string caption)
        {
            Button button = Prefab.Build<Button>(name).GetComponent<Button>();
            button.transform.SetParent(parent, false);
            NewText(button.transform, "Text", caption);
            return button;
        }

        static Text NewText(Transform parent, string name, string text)
        {
            Text t = Prefab.Build<Text>(name).GetComponent<Text>();
            t.transform.SetParent(parent, false);
            t.text = text;
            return t;
        }

        /// <summary>
        /// A null button is skipped. Otherwise the button must have a child named Text with a Text
        /// component, as NewButton gives it.
        /// </summary>
        static void Caption(Button button, string caption)
        {
            if (button != null)
            {
                button.transform.FindChild("Text").GetComponent<Text>().text = caption;
            }
        }
    }
}
