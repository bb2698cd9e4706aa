<%@ WebService Language="C#" CodeBehind="Booking.asmx.cs" Class="InternalAPI.Booking" %>
