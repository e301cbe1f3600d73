/*
 * Pairs a Realm-stored account type name with a jagged array of required fields that is kept in
 * memory only; Clone builds a copy and Update overwrites this one.
 */
using System;
using Realms;

namespace NordeRo.GlobalBooker.Models
{
    [Realms.Preserve(AllMembers = true)]
    public class AlternateAccount : RealmObject, ICloneable
    {
        [Preserve]
        public string AccountTypeName { get; set; }

        [Ignored]
        public string[][] RequiredFields { get; set; }

        /// <summary>
        /// Array Clone is shallow, so the inner string arrays stay shared with the source.
        /// </summary>
        public object Clone() => new AlternateAccount
        {
            AccountTypeName = AccountTypeName?.Clone() as string,
            RequiredFields = RequiredFields?.Clone() as string[][]
        };

        public void Update(AlternateAccount alternateAccount)
        {
            if (alternateAccount == null)
                return;

            AccountTypeName = alternateAccount.AccountTypeName?.Clone() as string;
            RequiredFields = alternateAccount.RequiredFields?.Clone() as string[][];
        }
    }
}
