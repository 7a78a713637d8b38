namespace OnlineMenu.Models
{
    using System.Configuration;
    using Microsoft.EntityFrameworkCore;
    
    public class OrderEntites : DbContext
    {
        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            optionsBuilder.UseNpgsql(ConfigurationManager.ConnectionStrings["OrderEntites"].ConnectionString);
        }
    
        public virtual DbSet<Order> Orders { get; set; }
        public virtual DbSet<user> users { get; set; }
        public virtual DbSet<Item> Items { get; set; }
        public virtual DbSet<OrderItem> OrderItems { get; set; }
        public virtual DbSet<Feedback> Feedbacks { get; set; }
    }
}
