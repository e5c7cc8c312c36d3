/*
 * Holds one named group with an id, type, sort key, two counts and a SettleOfProduct list that
 * starts empty, so it is never null unless assigned null.
 */
using System;
using System.Collections.Generic;

namespace Selvania.Model
{
    public class PackageProductGroup
    {
        public PackageProductGroup()
        {

        }
        public int GroupId { get; set; }
        public String Name { get; set; }
        public int Type { get; set; }
        public int Sort { get; set; }
        public int SelectedCount { get; set; }
        public int Total { get; set; }
        public List<SettleOfProduct> PackageProducts { get; set; } = new List<SettleOfProduct>();
    }
}
