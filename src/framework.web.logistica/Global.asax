<%@ Application Inherits="framework.web.logistica.MvcApplication" Language="C#" %>
