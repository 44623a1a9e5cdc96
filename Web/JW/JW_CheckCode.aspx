<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_JW_CheckCode" %>
