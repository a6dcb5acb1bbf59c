<%@ Application Inherits="FenvaLio.SightMax.Remoting.Global" %>
