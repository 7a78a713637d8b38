/*
 * Defines a menu item stored through Entity Framework, with an optional price and links to its
 * feedback and order lines.
 */
namespace OnlineMenu.Models
{
    using System;
    using System.Collections.Generic;
    
    public class Item
    {
        /// <summary>
        /// The collections start empty, so a new item can be used without null checks.
        /// </summary>
        public Item()
        {
            this.Feedbacks = new HashSet<Feedback>();
            this.OrderItems = new HashSet<OrderItem>();
        }
    
        public int Id { get; set; }
        public string name { get; set; }
        public Nullable<int> price { get; set; }
        public string desc { get; set; }
    
        public virtual ICollection<Feedback> Feedbacks { get; set; }
        public virtual ICollection<OrderItem> OrderItems { get; set; }
    }
}
