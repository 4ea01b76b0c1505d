<%@ Application Inherits="NordaVex.MvcApplication" Language="C#" %>
