/*
 * Records one order line: which item, and how many.
 */
namespace OnlineMenu.Models
{
    using System;
    
    public class OrderItem
    {
        public int Id { get; set; }
        /// <summary>
        /// The keys and quantity are all nullable, and addOrderItem sets each one.
        /// </summary>
        public Nullable<int> OrderId { get; set; }
        public Nullable<int> ItemId { get; set; }
        public Nullable<int> Quantity { get; set; }
    
        public virtual Item Item { get; set; }
        public virtual Order Order { get; set; }
    }
}
