/*
 * Describes one gacha group: its id, display data, limits, and its single and multi draw data. The
 * group kind is a string tested by substring against the GachaGroupType names, so one Type can
 * hold several kinds. Remaining time is counted from one start time shared by every group, which
 * UpdateStartTime resets.
 */
using UnityEngine;
using System;

namespace GachaEngine
{
    public class GachaGroupType
    {
        /// <summary>
        /// These names are matched with Contains, so a type string such as "LimitedPayment" counts
        /// as both Limited and Payment.
        /// </summary>
        public const string Payment = "Payment";
        public const string Free = "Free";
        public const string Ticket = "Ticket";
        public const string Limited = "Limited";
        public const string LuckyBag = "LuckyBag";
        public const string Spell = "Spell";
    }

	public class GachaGroupData
    {
        /// <summary>
        /// Static and shared by every group; each LimitTime is measured from this moment.
        /// </summary>
        public static float startTime = 0;

        public int ID { get; private set; }
        public string Name { get; private set; }
        public string Type { get; private set; }
        public int Point { get; private set; }
        public string[] Banners { get; private set; }
        public float Interval { get; private set; }
        public int Leaflet { get; private set; }
        public bool PersonalLimit { get; private set; }
        public int RestCount { get; private set; }
        public float LimitTime { get; private set; }
        public GachaData SingleGacha { get; private set; }
        public GachaData MultiGacha { get; private set; }
        public bool IsFree { get { return Type.Contains(GachaGroupType.Free); } }
        public bool IsPayment { get { return Type.Contains(GachaGroupType.Payment); } }
        public bool IsTicket { get { return Type.Contains(GachaGroupType.Ticket); } }
        public bool IsLimited { get { return Type.Contains(GachaGroupType.Limited); } }
        public bool IsLuckyBag { get { return Type.Contains(GachaGroupType.LuckyBag); } }
        /// <summary>
        /// Example: with LimitTime 600 and 100 seconds since UpdateStartTime, this gives 500; after
        /// 600 seconds it stays at 0 instead of going negative. It uses real time since startup, so
        /// it keeps counting while Time.timeScale is 0.
        /// </summary>
        public float TimeLeft { get { return Mathf.Max(0, LimitTime - (Time.realtimeSinceStartup - startTime)); } }

        /// <summary>
        /// This constructor sets only ID and Type. Every other property keeps its default, so
        /// SingleGacha and MultiGacha are null and DrawTypeGachaData returns null for both draw
        /// types.
        /// </summary>
        public GachaGroupData(int id, string type)
        {
            ID = id;
            Type = type;
        }

        public GachaGroupData(int id, 
            string name, 
            string type, 
            int point, 
            string[] banners, 
            float interval, 
            GachaData single, 
            GachaData multi, 
            int leaflet, 
            bool personalLimit, 
            int restCount, 
            float limitTime)
        {
            ID = id;
            Name = name;
            Type = type;
            Point = point;
            Banners = banners;
            Interval = interval;
            Leaflet = leaflet;
            PersonalLimit = personalLimit;
            RestCount = restCount;
            LimitTime = limitTime;
            SingleGacha = single;
            MultiGacha = multi;
        }

        public static void UpdateStartTime()
        {
            startTime = Time.realtimeSinceStartup;
        }

        public GachaData DrawTypeGachaData(GachaDrawType type)
        {
            switch (type)
            {
                case GachaDrawType.Single:
                    return SingleGacha;

                case GachaDrawType.Multi:
                    return MultiGacha;
            }

            // Any draw type other than Single or Multi yields null, which DrawGacha turns into a
            // price, count and id of 0.
            return null;
        }

    }
}
