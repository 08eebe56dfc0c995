using System.Collections.Generic;
using System.Linq;
using Nordatro.Sort;
using Model;
using UnityEngine;

namespace PlayerStatus
{
    /// <summary>
    /// StatusのData管理用Class
    /// </summary>
    public class StatusData
    {
        /// <summary>
        /// Keyed by title_id; a list with two entries for the same title_id makes ToDictionary
        /// throw.
        /// </summary>
        private Dictionary<int, UserTitle> userTitles;
        /// <summary>
        /// History of viewed users for the back button; the top is the current user.
        /// </summary>
        private Stack<int> userIds = new Stack<int>();
        private TitleSort titleSort = new TitleSort();

        /// <summary>
        /// 見たことのあるPlayerStatusのユーザID
        /// Previousを実現するために、Listを保存しておく
        /// </summary>
        /// <value>The user identifiers.</value>
        public Stack<int> UserIds
        {
            get
            {
                return userIds;
            }
        }

        /// <summary>
        /// 自分を見ているのかどうか
        /// </summary>
        /// <value><c>true</c> if myself; otherwise, <c>false</c>.</value>
        public bool Myself { get; private set; }

        /// <summary>
        /// Userの詳細情報
        /// </summary>
        /// <value>The user detail.</value>
        public UserDetail UserDetail { get; private set; }

        /// <summary>
        /// Optionに表示するTitle
        /// UserDetailとは違う
        /// </summary>
        /// <value>The current title.</value>
        public Title CurrentTitle { get; private set; }

        /// <summary>
        /// アカウント情報
        /// </summary>
        /// <value>The account.</value>
        public UserAccount Account { get; private set; }

        /// <summary>
        /// 称号のリスト
        /// <see cref="userTitles"/>
        /// </summary>
        /// <value>The user titles.</value>
        public int[] SortUserTitleIds
        {
            // Set only by CreateSortUserTitle; null until that has run.
            get; private set;
        }

        /// <summary>
        /// 称号Sort用のClass
        /// LoginEngineから受け取る
        /// </summary>
        /// <value>称号Sort</value>
        public TitleSort TitleSort
        {
            get { return titleSort; }
            set { titleSort = value; }
        }

        /// <summary>
        /// Userの詳細情報を登録
        /// </summary>
        /// <param name="detail">Detail.</param>
        public void SetDetail(UserDetail detail)
        {
            UserDetail = detail;
            // Myself decides whether the edit and device buttons are shown.
            Myself = (UserDetail.user.id == Menu.UserManager.UserId);
            CurrentTitle = UserDetail.user.title;
        }

        /// <summary>
        /// BattleServerから得たUser情報に更新
        /// </summary>
        /// <param name="user">User.</param>
        public void UpdateUser(User user)
        {
            // UpdateUser and UpdateCurrentTitle need SetDetail to have run first, or UserDetail is
            // null.
            UserDetail.user = user;
        }

        /// <summary>
        /// Userの称号リストを登録
        /// </summary>
        /// <param name="list">List.</param>
        public void SetUserTitles(UserTitleList list)
        {
            userTitles = list.user_titles.ToDictionary(ut => ut.title_id);
        }

        /// <summary>
        /// 指定idのUserTitleを取得する
        /// </summary>
        /// <returns>The user title.</returns>
        /// <param name="id">Identifier.</param>
        public UserTitle GetUserTitle(int id)
        {
            // Unknown ids return null; SetUserTitles must have run first, or userTitles is null.
            return !userTitles.ContainsKey(id) ? null : userTitles[id];
        }

        /// <summary>
        /// 称号のソートを行って、IDリスト作成する
        /// </summary>
        /// <returns>Sortが行われたリスト</returns>
        public int[] CreateSortUserTitle()
        {
            // The sorted result is cached so later reads of SortUserTitleIds match the list that
            // was just shown.
            var ret = userTitles.Values.SortIds(titleSort);
            SortUserTitleIds = ret;
            return ret;
        }

        /// <summary>
        /// 称号を変更すると、OptionのTextなどを更新する
        /// </summary>
        /// <param name="title">Title.</param>
        public void UpdateCurrentTitle(Title title)
        {
            CurrentTitle = title;
            // The id and object are both updated so the user record stays consistent with
            // CurrentTitle.
            UserDetail.user.title_id = title.id;
            UserDetail.user.title = title;
        }

        /// <summary>
        /// アカウント情報作成
        /// </summary>
        /// <param name="account">Account.</param>
        public void SetAccount(UserAccount account)
        {
            Account = account;
        }

        /// <summary>
        /// Cache Data clear
        /// Sceneの切り替えなどで呼び出して、cache dataをクリアする
        /// </summary>
        public void Clear()
        {
            UserDetail = null;
            userTitles = null;
            CurrentTitle = null;
            Account = null;

            Myself = false;
        }

        /// <summary>
        /// Add userId to Stack
        /// </summary>
        /// <param name="userId">User identifier.</param>
        public void AddUserId(int userId)
        {
            // An id already anywhere in the stack is not pushed again, so returning to an earlier
            // user does not add a new entry.
            if (!userIds.Contains(userId))
            {
                userIds.Push(userId);
            }
        }

        /// <summary>
        /// Clear userIds
        /// </summary>
        public void ClearUserIds()
        {
            userIds.Clear();
        }
    }
}
