<%@ Application Inherits="OnlineMenu.MvcApplication" Language="C#" %>
